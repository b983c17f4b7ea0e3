using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace PluginBase
{
    /// <summary>
    /// A class denoing a media item, expressed with a Full Link (requiring minimum 800 pixels width), a Thumbnail Link and a collection with meta-data.
    /// </summary>
    public class MediaItem
    {
        /// <summary>
        /// Metadata is stored by reference; the setter below writes into the caller's dictionary,
        /// and a null dictionary makes both accessors throw.
        /// </summary>
        private readonly IDictionary<string, object> _values;

        ImageSource _linkAsSource;
        ImageSource _thumbnailLinkAsSource;
        #region properties

        public string Title { get; private set; }

        public Uri Link { get; private set; }

        public Uri ThumbnailLink { get; private set; }
        public object this[string key]
        {
            get
            {
                object ret;
                _values.TryGetValue(key, out ret);
                return ret;
            }
            set
            {
                // Adds or replaces, so setting an existing key never throws on duplicates.
                if (_values.ContainsKey(key))
                   _values[key]=value;
                else
                    _values.Add(key,value);
                
            }
        }

        #endregion
        public ImageSource LinkAsSource
        {
            get
            {
                // Created lazily once and cached; a null Link makes BitmapImage throw, and later
                // changes cannot occur since Link is privately set.
                return _linkAsSource ?? (_linkAsSource = new System.Windows.Media.Imaging.BitmapImage(Link));
            }
        }
        public ImageSource ThumbnailLinkAsSource
        {
            get
            {
                return _thumbnailLinkAsSource ?? (_thumbnailLinkAsSource = new System.Windows.Media.Imaging.BitmapImage(ThumbnailLink));
            }
        }
        #region constructors

        /// <summary>
        /// <para>Creates a MediaItem from an Image, requires the user rights to use this image.</para>
        /// </summary>
        /// <param name="title"></param>
        /// <param name="link"></param>
        /// <param name="thumbnailLink"></param>
        /// <param name="metadata"></param>
        public MediaItem(string title, Uri link, Uri thumbnailLink, IDictionary<string, object> metadata)
        {
            Title = title;
            Link = link;
            ThumbnailLink = thumbnailLink;

            _values = metadata;
        }

        #endregion

    }
}

/*
 * Carries the Comment an event concerns; the parameterless constructor leaves Comment null.
 */
using System;

namespace PluginBase
{
    public class CommentEventArgs : EventArgs
    {
        public CommentEventArgs(Comment c)
        {
            Comment = c;
        }

        public CommentEventArgs()
      {} 
        public Comment Comment{get;private set;}

    }
}

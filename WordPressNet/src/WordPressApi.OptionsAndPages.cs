/*
 * Implements the blog-option and page operations of WordPressApi as WordPress XML-RPC calls. Each
 * public method switches to the wait cursor and gets a request from GetPrototype for BlogAddress.
 * It then builds a methodCall whose first three params are _blogId and the decrypted _username and
 * _password, writes it to the request stream, and passes the loaded response XML to ParseResponse
 * with the method name. Connection-level failures become UserFriendlyException, any other failure
 * becomes InternalException, and the earlier cursor is restored in finally. The page methods also
 * add to SentBytes and ReceivedBytes, and CreatePage calls GetPages to turn a parent title into an
 * id before sending wp.newPage.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PluginBase;

namespace WordPressNet
{
	public sealed partial class WordPressApi : IPosts, IPages, IProvider, IDisposable, ICategories, ITags, IStats, IOptions, IArticleEmbeds, ITotalComments, IComments, ICredentialsVerification, IBlogMedia
	{
		#region IOptions Members
		/// <summary>
		/// Sends every entry of options to wp.setOptions in one call and returns nothing. A server
		/// fault surfaces only as an exception from ParseResponse.
		/// </summary>
		public void SetOptions(Dictionary<string, object> options)
		{
			// A null map is rejected before the cursor changes, so there is nothing to restore.
			if (options == null)
			{
				throw new InternalException(new PluginInfo(this),
					"options is not set");
			}

			// The current cursor is saved first so that finally can put it back on every path,
			// including the rethrown exceptions below.
			Cursor currentCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// The request comes from GetPrototype and is only written after the whole payload
				// is built. A failure while building the payload therefore sends nothing.
				HttpWebRequest prototype = GetPrototype(BlogAddress);

				XElement optionStruct = new XElement("struct");
				// Each value goes through ToString and is sent as an XML-RPC string whatever its
				// type. For example, an int 7 becomes the string "7", and a null value throws,
				// which ends as InternalException. An empty map sends an empty struct.
				foreach (KeyValuePair<string, object> option in options)
				{
					optionStruct.Add(new XElement("member",
						new XElement("name", option.Key),
						new XElement("value", new XElement("string", option.Value.ToString()))));
				}

				// The param order is blog id, user name, password, then the option struct. The
				// other methods here keep the same order for their first three params.
				XDocument xmlPayload = new XDocument(
					new XElement("methodCall",
						new XElement("methodName", "wp.setOptions"),
						new XElement("params",
							new XElement("param", new XElement("value", new XElement("int", _blogId.ToString()))),
							new XElement("param", new XElement("value", new XElement("string", Decrypt(_username)))),
							new XElement("param", new XElement("value", new XElement("string", Decrypt(_password)))),
							new XElement("param", new XElement("value", optionStruct)))));

				// UTF8Encoding(false) writes no byte-order mark, so the request body starts
				// directly with the XML. Disposing the writer closes the request stream, which
				// must happen before GetResponse.
				using (XmlTextWriter writer = new XmlTextWriter(prototype.GetRequestStream(), new UTF8Encoding(false)))
				{
					xmlPayload.Save(writer);
				}

				// The response is read only so that a fault returned by the server is reported.
				// Getting it is what sends the request and surfaces HTTP or transport errors as
				// WebException, and disposing it frees the connection.
				using(WebResponse response = prototype.GetResponse())
				{
					ParseResponse("wp.setOptions", XDocument.Load(new XmlTextReader(response.GetResponseStream())));
				}
			}
			catch (WebException)
			{
				// WebException, SocketException and IOException all map to the same connection
				// message. They are caught before the general handler so they are not wrapped as
				// InternalException.
				throw new UserFriendlyException(new PluginInfo(this),
					"Unable to connect to the WordPress server. Check your internet connection and try again.");
			}
			catch (SocketException)
			{
				throw new UserFriendlyException(new PluginInfo(this),
					"Unable to connect to the WordPress server. Check your internet connection and try again.");
			}
			catch (IOException)
			{
				throw new UserFriendlyException(new PluginInfo(this),
					"Unable to connect to the WordPress server. Check your internet connection and try again.");
			}
			catch (Exception e)
			{
				// Everything else, such as a server fault raised by ParseResponse or a malformed
				// response, keeps only its message in InternalException.
				throw new InternalException(new PluginInfo(this), e.Message);
			}
			finally
			{
				Cursor.Current = currentCursor;
			}
		}

		/// <summary>
		/// Expects the XML-RPC response shape params/param/value/struct, in which each member is
		/// one option whose value is itself a struct with desc, value and readonly members. A
		/// missing element along that path throws NullReferenceException, which is rewrapped as
		/// InternalException.
		/// </summary>
		private Collection<BlogOption> ParseOptions(XDocument xmlResponse)
		{
			try
			{
				Collection<BlogOption> options = new Collection<BlogOption>();
				// The whole path is followed with Element, which returns null for an absent
				// element. Any break in the chain fails the parse rather than yielding an empty
				// list.
				IEnumerable<XElement> members = xmlResponse.Root.Element("params").Element("param").Element("value").Element("struct").Elements("member");
				foreach (XElement member in members)
				{
					string name = member.Element("name").Value;
					// desc and val default to empty strings, so an option struct lacking those
					// members still produces a BlogOption.
					string desc = string.Empty;
					string val = string.Empty;
					IEnumerable<XElement> optionStruct = member.Element("value").Element("struct").Elements("member");
					foreach (XElement optionMember in optionStruct)
					{
						// Members other than desc, value and readonly are ignored, and if a name
						// repeats, the later value wins.
						switch (optionMember.Element("name").Value)
						{
							case "desc":
								desc = optionMember.Element("value").Value;
								break;
							case "value":
								val = optionMember.Element("value").Value;
								break;
							case "readonly":
								string readonlyFlag = optionMember.Element("value").Value;
								// An empty readonly value is treated as "0". Otherwise int.Parse
								// checks that the flag is an integer, and a non-numeric flag
								// throws and fails the whole parse. The parsed number is not
								// stored on the BlogOption.
								if (string.IsNullOrEmpty(readonlyFlag)) { readonlyFlag = "0"; }

								int.Parse(readonlyFlag);
								break;
						}
					}
					// For time_zone only, dots and colons are removed from the value. For example,
					// "5.5" becomes "55" and "+05:30" becomes "+0530". Other options keep their
					// value as sent.
					options.Add(name == "time_zone"
						          ? new BlogOption(name, desc, val.Replace(".", string.Empty).Replace(":", string.Empty))
						          : new BlogOption(name, desc, val));
				}
				return options;
			}
			catch (Exception e)
			{
				throw new InternalException(new PluginInfo(this), e.Message);
			}
		}
		#endregion
		#region IPages Members
		/// <summary>
		/// Lists all pages of _blogId: the count -1 asks for every page, where the server would
		/// send 10. Network failures map to the friendly message, and anything else, including a
		/// cast failure on the parsed result, maps to InternalException.
		/// </summary>
		public Collection<Article> GetPages()
		{
			// The cursor is saved and restored in the same way when this method runs nested inside
			// CreatePage, so the outer wait cursor survives.
			Cursor currentCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			Collection<Article> result;
			try
			{
				HttpWebRequest prototype = GetPrototype(BlogAddress);

				XDocument xmlPayload = new XDocument(
					new XElement("methodCall",
								 new XElement("methodName", "wp.getPages"),
								 new XElement("params",
											  new XElement("param", new XElement("value", new XElement("int", _blogId.ToString()))),
											  new XElement("param", new XElement("value", new XElement("string", Decrypt(_username)))),
											  new XElement("param", new XElement("value", new XElement("string", Decrypt(_password)))),
											  new XElement("param", new XElement("value", new XElement("int", -1))))));

				using (XmlTextWriter writer = new XmlTextWriter(prototype.GetRequestStream(), new UTF8Encoding(false)))
				{
					xmlPayload.Save(writer);
				}
				SentBytes += prototype.ContentLength;

				using(WebResponse response = prototype.GetResponse())
				{
					// ContentLength is -1 when the server sends no length; that counts as 0 rather
					// than lowering the received total.
					ReceivedBytes += Math.Max(response.ContentLength, 0);
					// The cast assumes ParseResponse returns a Collection<Article> for
					// wp.getPages. Any other type throws InvalidCastException, which becomes
					// InternalException.
					result = (Collection<Article>)ParseResponse("wp.getPages", XDocument.Load(new XmlTextReader(response.GetResponseStream())));
				}
			}
			catch (WebException)
			{
				throw new UserFriendlyException(new PluginInfo(this),
					"Unable to connect to the WordPress server. Check your internet connection and try again.");
			}
			catch (SocketException)
			{
				throw new UserFriendlyException(new PluginInfo(this),
					"Unable to connect to the WordPress server. Check your internet connection and try again.");
			}
			catch (IOException)
			{
				throw new UserFriendlyException(new PluginInfo(this),
					"Unable to connect to the WordPress server. Check your internet connection and try again.");
			}
			catch (Exception e)
			{
				throw new InternalException(new PluginInfo(this), e.Message);
			}
			finally
			{
				Cursor.Current = currentCursor;
			}

			return result;
		}

		/// <summary>
		/// Asks the server to delete the page whose id is in pageToDelete["page_id"]. It returns
		/// true only when the parsed result is the integer 1. A null pageToDelete throws inside the
		/// try and ends as InternalException.
		/// </summary>
		public bool DeletePage(Article pageToDelete)
		{
			Cursor currentCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			int result;
			try
			{
				HttpWebRequest prototype = GetPrototype(BlogAddress);

				XDocument xmlPayload = new XDocument(
					new XElement("methodCall",
								 new XElement("methodName", "wp.deletePage"),
								 new XElement("params",
											  new XElement("param", new XElement("value", new XElement("int", _blogId.ToString()))),
											  new XElement("param", new XElement("value", new XElement("string", Decrypt(_username)))),
											  new XElement("param", new XElement("value", new XElement("string", Decrypt(_password)))),
											  new XElement("param", new XElement("value", new XElement("int", pageToDelete["page_id"]))))));

				using (XmlTextWriter writer = new XmlTextWriter(prototype.GetRequestStream(), new UTF8Encoding(false)))
				{
					xmlPayload.Save(writer);
				}
				SentBytes += prototype.ContentLength;

				using(WebResponse response = prototype.GetResponse())
				{
					ReceivedBytes += Math.Max(response.ContentLength, 0);
					// The parsed response must be a boxed int, or the cast throws and is reported
					// as InternalException rather than returning false.
					result = (int)ParseResponse("wp.deletePage", XDocument.Load(new XmlTextReader(response.GetResponseStream())));
				}
			}
			catch (WebException)
			{
				throw new UserFriendlyException(new PluginInfo(this),
					"Unable to connect to the WordPress server. Check your internet connection and try again.");
			}
			catch (SocketException)
			{
				throw new UserFriendlyException(new PluginInfo(this),
					"Unable to connect to the WordPress server. Check your internet connection and try again.");
			}
			catch (IOException)
			{
				throw new UserFriendlyException(new PluginInfo(this),
					"Unable to connect to the WordPress server. Check your internet connection and try again.");
			}
			catch (Exception e)
			{
				throw new InternalException(new PluginInfo(this), e.Message);
			}
			finally
			{
				Cursor.Current = currentCursor;
			}

			return result == 1;
		}

		/// <summary>
		/// Fetches the blog's page templates through wp.getPageTemplates, which takes only the
		/// three common params, and returns them as the collection that ParseResponse builds.
		/// </summary>
		public Collection<string> GetPageTemplates()
		{
			Cursor currentCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			Collection<string> result;
			try
			{
				HttpWebRequest prototype = GetPrototype(BlogAddress);

				XDocument xmlPayload = new XDocument(
					new XElement("methodCall",
								 new XElement("methodName", "wp.getPageTemplates"),
								 new XElement("params",
											  new XElement("param", new XElement("value", new XElement("int", _blogId.ToString()))),
											  new XElement("param", new XElement("value", new XElement("string", Decrypt(_username)))),
											  new XElement("param", new XElement("value", new XElement("string", Decrypt(_password)))))));

				using (XmlTextWriter writer = new XmlTextWriter(prototype.GetRequestStream(), new UTF8Encoding(false)))
				{
					xmlPayload.Save(writer);
				}

				SentBytes += prototype.ContentLength;

				using(WebResponse response = prototype.GetResponse())
				{
					ReceivedBytes += Math.Max(response.ContentLength, 0);
					result =
						(Collection<string>)ParseResponse("wp.getPageTemplates", XDocument.Load(new XmlTextReader(response.GetResponseStream())));
				}
			}
			catch (WebException)
			{
				throw new UserFriendlyException(new PluginInfo(this),
					"Unable to connect to the WordPress server. Check your internet connection and try again.");
			}
			catch (SocketException)
			{
				throw new UserFriendlyException(new PluginInfo(this),
					"Unable to connect to the WordPress server. Check your internet connection and try again.");
			}
			catch (IOException)
			{
				throw new UserFriendlyException(new PluginInfo(this),
					"Unable to connect to the WordPress server. Check your internet connection and try again.");
			}
			catch (Exception e)
			{
				throw new InternalException(new PluginInfo(this), e.Message);
			}
			finally
			{
				Cursor.Current = currentCursor;
			}

			return result;
		}

		/// <summary>
		/// Creates a page from the fields of pageToCreate. On success it writes the new id back
		/// into pageToCreate["page_id"], so the caller's object is changed in place.
		/// </summary>
		public void CreatePage(Article pageToCreate)
		{
			if (pageToCreate == null) { throw new InternalException(new PluginInfo(this), "pageToCreate is not specified"); }

			Cursor currentCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				HttpWebRequest prototype = GetPrototype(BlogAddress);

				// dateCreated supplies only the day and timeCreated only the hour and minute, and
				// the seconds are dropped. For example, a time of 14:37:52 on the chosen day
				// becomes 14:37:00 local. Either entry not being a DateTime throws
				// InvalidCastException.
				DateTime date = (DateTime)pageToCreate["dateCreated"];
				DateTime time = (DateTime)pageToCreate["timeCreated"];
				DateTime dateTime = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, 0);
				// The local offset is read for the page's own date and time, so a page dated across
				// a daylight-saving change gets the offset in force then.
				TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(dateTime);
				// Subtracting the local offset gives UTC for date_created_gmt. For example, 14:37
				// local at an offset of +02:00 becomes 12:37, which is then formatted as ISO 8601
				// by Support.
				string newDate = Support.DateTimeToIso8601(dateTime.Subtract(offset));
				string type;
				// The display status maps to the lower-case WordPress status. Any other text, or a
				// missing or non-string entry, falls through to publish.
				switch (pageToCreate["page_status"] as string)
				{
					case "Draft":
						type = "draft";
						break;
					case "Pending":
						type = "pending";
						break;
					case "Private":
						type = "private";
						break;
					default:
						type = "publish";
						break;
				}

				// The two flags are sent as XML-RPC ints 0 or 1. The unboxing casts throw if
				// either entry is not a bool.
				int allowComments = 0;
				if ((bool)pageToCreate["mt_allow_comments"]) { allowComments = 1; }
				int allowPings = 0;
				if ((bool)pageToCreate["mt_allow_pings"]) { allowPings = 1; }

				// The page_id of the page whose title the form chose as parent is sent as
				// wp_page_parent_id. With no such page ("None"), parentId is null and the int
				// element is written empty. This runs a full extra round trip, with its own cursor
				// handling, inside this method's try.
				string parentId = GetPages().Where(item => pageToCreate["wp_page_parent_title"] as string == item.Title).Select(item => item["page_id"] as string).FirstOrDefault();

				// The body may hold the read-more marker in its escaped text form. It is turned
				// back into the literal marker, and XElement escapes it once on save, so the
				// server decodes it to the real marker.
				Regex readMore = new Regex("&lt;!--more--&gt;");
				string body = readMore.Replace(pageToCreate.Body, "<!--more-->");

				// Member order in the struct does not matter to XML-RPC. Entries that are null,
				// such as wp_password, are written as empty elements.
				XElement metadata = new XElement("struct",
					new XElement("member",
						new XElement("name", "description"),
						new XElement("value", new XElement("string", body))),
					new XElement("member",
						new XElement("name", "title"),
						new XElement("value", new XElement("string", pageToCreate.Title))),
					new XElement("member",
						new XElement("name", "date_created_gmt"),
						new XElement("value", new XElement("dateTime.iso8601", newDate))),
					new XElement("member",
						new XElement("name", "mt_allow_comments"),
						new XElement("value", new XElement("int", allowComments))),
					new XElement("member",
						new XElement("name", "mt_allow_pings"),
						new XElement("value", new XElement("int", allowPings))),
					new XElement("member",
						new XElement("name", "wp_page_parent_id"),
						new XElement("value", new XElement("int", parentId))),
					new XElement("member",
						new XElement("name", "wp_page_order"),
						new XElement("value", new XElement("int", pageToCreate["wp_page_order"]))),
					new XElement("member",
						new XElement("name", "wp_password"),
						new XElement("value", new XElement("string", pageToCreate["wp_password"]))),
					new XElement("member",
						new XElement("name", "wp_slug"),
						new XElement("value", new XElement("string", pageToCreate["wp_slug"]))),
					new XElement("member",
						new XElement("name", "page_status"),
						new XElement("value", new XElement("string", type))));

				XDocument xmlPayload = new XDocument(
					new XElement("methodCall",
						new XElement("methodName", "wp.newPage"),
						new XElement("params",
							new XElement("param", new XElement("value", new XElement("int", _blogId.ToString()))),
							new XElement("param", new XElement("value", new XElement("string", Decrypt(_username)))),
							new XElement("param", new XElement("value", new XElement("string", Decrypt(_password)))),
							new XElement("param", new XElement("value", metadata)))));

				using (XmlTextWriter writer = new XmlTextWriter(prototype.GetRequestStream(), new UTF8Encoding(false)))
				{
					xmlPayload.Save(writer);
				}
				SentBytes += prototype.ContentLength;

				using(WebResponse response = prototype.GetResponse())
				{
					ReceivedBytes += Math.Max(response.ContentLength, 0);
					// wp.newPage must return the new id as a boxed int for this cast. The id is
					// stored on pageToCreate only after the response has parsed successfully.
					int id = (int)ParseResponse("wp.newPage", XDocument.Load(new XmlTextReader(response.GetResponseStream())));
					pageToCreate["page_id"] = id;
				}
			}
			catch (WebException)
			{
				throw new UserFriendlyException(new PluginInfo(this),
					"Unable to connect to the WordPress server. Check your internet connection and try again.");
			}
			catch (SocketException)
			{
				throw new UserFriendlyException(new PluginInfo(this),
					"Unable to connect to the WordPress server. Check your internet connection and try again.");
			}
			catch (IOException)
			{
				throw new UserFriendlyException(new PluginInfo(this),
					"Unable to connect to the WordPress server. Check your internet connection and try again.");
			}
			catch (Exception e)
			{
				throw new InternalException(new PluginInfo(this), e.Message);
			}
			finally
			{
				Cursor.Current = currentCursor;
			}
		}

		#endregion
	}
}

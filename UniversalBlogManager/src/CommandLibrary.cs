/*
 * Defines four application-wide WPF routed UI commands that menus and toolbars can bind to and
 * windows can handle through command bindings. Each command is created once in a static readonly
 * field, and its property returns that same instance to every caller.
 */
using System.Windows.Input;

namespace UniversalBlogManager
{
	public static class CommandLibrary
	{
		#region OffTopic
		public static RoutedUICommand ManageAccounts
		{
			get
			{
				return _manage;
			}
		}

		private static readonly RoutedUICommand _manage =
			new RoutedUICommand("Manage accounts", "ManageAccounts", typeof(CommandLibrary));

		public static RoutedUICommand ShowAbout
		{
			get
			{
				return _about;
			}
		}

		private static readonly RoutedUICommand _about =
			new RoutedUICommand("Show about", "ShowAbout", typeof(CommandLibrary));

		public static RoutedUICommand Update
		{
			get
			{
				return _updateCommand;
			}
		}

		private static readonly RoutedUICommand _updateCommand =
			new RoutedUICommand("Update application", "UpdateApplication", typeof(CommandLibrary));

		public static RoutedUICommand Help
		{
			get
			{
				return _helpCommand;
			}
		}

		private static readonly RoutedUICommand _helpCommand =
			new RoutedUICommand("Show help", "ShowHelp", typeof(CommandLibrary));
		#endregion
	}
}

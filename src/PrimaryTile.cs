using System;
using System.Linq;
using System.Windows;
using Microsoft.Phone.Shell;

namespace IxnoTro.WindowsPhone
{
	public static class Tiles
	{

		/// <summary>
		/// The size of a secondary tile
		/// </summary>
		public const double SecondaryTileSize = 173;

		public static class PrimaryTile
		{
			/// <summary>
			/// Updates the specified title.
			/// </summary>
			/// <param name="title">The title.</param>
			/// <param name="count">The count.</param>
			/// <param name="backgroundImagePath">The background image path.</param>
			/// <param name="backTitle">The back title.</param>
			/// <param name="backContent">Content of the back.</param>
			/// <param name="backBackgroundImagePath">The back background image path.</param>
			public static void Update(string title, int count, string backgroundImagePath, string backTitle, string backContent, string backBackgroundImagePath)
			{
				// First throws on an empty tile collection, so the null check below is never
				// reached with null; the primary tile is the first active tile.
				var tile = ShellTile.ActiveTiles.First();
				if (tile != null)
				{
					// The back image path must be relative, while the front one may be relative or
					// absolute.
					var tileData = new StandardTileData
					{
						Title = title,
						BackgroundImage = new Uri(backgroundImagePath, UriKind.RelativeOrAbsolute),
						Count = count,
						BackTitle = backTitle,
						BackBackgroundImage = new Uri(backBackgroundImagePath, UriKind.Relative),
						BackContent = backContent
					};

					tile.Update(tileData);
				}
			}
		}
	}

}

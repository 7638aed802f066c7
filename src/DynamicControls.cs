#region Usings

using System;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace IxnoTro.WindowsPhone
{
    /// <summary>
    /// Builds an empty Grid with square cells of equal size.
    /// </summary>
    public static class DynamicControls
    {
        public static Grid BuildGrid(int tileRowCount, int tileColumnCount, int gridWidth)
        {
            // Initialize a new Grid control
            Grid newGrid = new Grid();

            // Initialize a GridLength for the tile size, so that the columns fill the grid width
            GridLength dimension = new GridLength(Convert.ToDouble(gridWidth / tileColumnCount));

            // Build Rows based on the row count
            for (int i = 0; i < tileRowCount; i++)
            {
                RowDefinition row = new RowDefinition();
                row.Height = dimension;
                newGrid.RowDefinitions.Add(row);
            }

            // Build Columns based on the column count
            for (int j = 0; j < tileColumnCount; j++)
            {
                ColumnDefinition column = new ColumnDefinition();
                column.Width = dimension;
                newGrid.ColumnDefinitions.Add(column);
            }

            return newGrid;
        }
    }
}

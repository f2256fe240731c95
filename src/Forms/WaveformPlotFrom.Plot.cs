using System;
using System.Drawing;

namespace SignalStudio.Forms
{
	public partial class WaveformPlotFrom
	{
		/// <summary>
		/// The points that draw data, groups of four values (first, max, min, last) as
		/// WaveformPlotData decimates them: group i stands at x0 + i*(xsize-1)/(groups-1), and a
		/// value at min is drawn at y0, one at max ysize-1 pixels above it; values outside the band
		/// are held at its edge. Null where there is nothing to draw.
		/// </summary>
		private Point[] calculateXY(double[] data, int x0, int y0, int xsize, int ysize, double max, double min)
		{
			if(data == null || data.Length < 4 || max <= min) return null;

			int groups = data.Length / 4;
			Point[] points = new Point[groups * 4];
			for(int i=0; i<groups; i++)
			{
				int x = x0 + (groups == 1 ? 0 : (int)((long)i * (xsize - 1) / (groups - 1)));
				for(int j=0; j<4; j++)
				{
					double val = Math.Min(max, Math.Max(min, data[i * 4 + j]));
					points[i * 4 + j] = new Point(x, y0 - (int)Math.Round((val - min) / (max - min) * (ysize - 1)));
				}
			}
			return points;
		}
	}
}

#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Reflection;

#endregion

namespace PhotoOrganizer.Utilities
{
	class ControlHelper
	{
		// Returns the location of a control in the client coordinates of the form that contains it
		public static Point GetLocationOnForm( Control control )
		{
			if ( control == null )
			{
				return new Point();
			}
			else
			{
				return control.FindForm().PointToClient( ( control.Parent ).PointToScreen( control.Location ) );
			}
		}
				
		// This function will modify a string to a certain pixel length by adding "..." to it's contents and stripping off its extra characters
		public static string TruncateToWidth( string text, Font font, int maxWidth )
		{
			
			string result = text;   
			// The Graphics comes from a new, never-shown Label so the text can be measured without
			// a visible control.
			Graphics graphics = new Label().CreateGraphics();
			int width = Convert.ToInt32( graphics.MeasureString( result, font ).Width );
			double ratio = Convert.ToDouble( maxWidth ) / width;
			
			// Measures again after each cut because glyph widths vary, and repeats until the text
			// fits within maxWidth.
			while ( ratio < 1 )
			{
				// Cuts the string by the overshoot ratio, less three characters to leave room for
				// the appended "...". For example, 40 characters at ratio 0.5 keep 17 characters
				// plus "...".
				result = result.Substring( 0, ( Convert.ToInt32( result.Length * ratio) - 3 ) ) + "...";
				width = Convert.ToInt32( graphics.MeasureString( result, font ).Width );
				ratio = Convert.ToDouble( maxWidth ) / width;
			}
			return result;
		}

		//Enables Double Buffering for various controls
		public static void EnableDoubleBuffering( Control control )
		{
			// Remote sessions skip double buffering.
			if ( SystemInformation.TerminalServerSession )
			{
				
				return;
			}
			Type controlType = typeof( Control );    
			// DoubleBuffered is protected on Control, so it is set through reflection.
			PropertyInfo doubleBufferedProperty = controlType.GetProperty( "DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic );
			doubleBufferedProperty.SetValue( control, true, null );
		} 
	}
		
	
}

using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using Rallato.POAssist;
using Rallato.Persist;
using Rallato.Strings;

namespace Rallato.Controls.RallatoUltraGrid
{
	/// <summary>
	/// Responsible for converting from system data provider to required mask type
	/// </summary>
	class DateTimeDataFilter : IEditorDataFilter
	{
		internal DateTimeDataFilter()
		{
		}
		
		//IEditorDataFilter methods and properties
		public object Convert(EditorDataFilterConvertArgs conversionArgs)
		{			
			
			switch(conversionArgs.Direction)
			{
				case ConversionDirection.EditorToOwner:
				case ConversionDirection.EditorToDisplay:
                    if ( conversionArgs.Value is DateTime )
                    {
                        // DateTime.MinValue is the stored value for no date and is shown as an
                        // empty string.
                        if ( (DateTime)conversionArgs.Value == DateTime.MinValue )
                        {
                            conversionArgs.IsValid = conversionArgs.Handled = true;
                            return "";
                        }
                    }
					break;
				case ConversionDirection.OwnerToEditor:
				case ConversionDirection.DisplayToEditor:
					//value from grid is null, so we replace it with min value
					if(null == conversionArgs.Value || ((conversionArgs.Value is string) && (conversionArgs.Value as string).Length == 0))
					{
						conversionArgs.Handled = true;
						conversionArgs.IsValid = true;
						return DateTime.MinValue;
					}
					else if (conversionArgs.Value is string)
					{
						//value from grid is a string
						try
						{
							DateTime	date = DateTime.Parse((string)conversionArgs.Value);
							conversionArgs.Handled = true;
							conversionArgs.IsValid = true;
							return date;
						}
						catch
						{
							// If parsing fails the value is left unhandled and passed back
							// unchanged, so the editor applies its own validation.
							Console.WriteLine("DateTimeDataFilter conversion failed");
						}
					}
					break;
			}

			// Every other case returns the value untouched and unhandled.
			return conversionArgs.Value;

		}
	}

}

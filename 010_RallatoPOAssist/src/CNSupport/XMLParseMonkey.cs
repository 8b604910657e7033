using System;
using Rallato.PORep;
using Rallato.PORep.CNSupport;

namespace Rallato.POAssist.CNSupport
{
	using System.Data; 
	using System.IO; 
	using System.Xml;

	/// <summary>
	/// Parses the CNTemplate and CNPrompt objects XML Strings.
	/// </summary>
	internal sealed class XMLParseMonkey
	{
		// Private Constructor disallows creation of a Working copy of this object.
		private XMLParseMonkey()
		{
		}
		
		// Tags to support the parsing
		const string TEMPLATE_TAG = "NTEMPL";
		const string PROMPT_TAG = "PROMPT";
        const string VALUE_TAG = "VALUE";
        const string TEXT_TAG = "TEXT";
        const string CONTROL_TAG = "CTL";
        const string ITEM_TAG = "I";
        const string VOICE_TAG = "VC";

		public static string GenerateXML(object generateSource)
		{
			string xmlReturn ="";

			// Load our data dependant an our Type of GenerateSource
			if (generateSource is CNPrompt)
			{
				xmlReturn = GeneratePromptXML(generateSource as CNPrompt);
			}

			// Load our data dependant an our Type of GenerateSource
			if (generateSource is CNTemplate)
			{
				xmlReturn = GenerateTemplateXML(generateSource as CNTemplate);
			}

			// Return what we've generated...
			return xmlReturn;
		}

		private static string GeneratePromptXML(CNPrompt source)
		{	
			string xmlReturn = "";
			
			// List of Items we have
			string PromptSubItms = "";
			foreach (string cnpvText in source.PromptControl.Values)
			{
				PromptSubItms += XMLParseMonkey.GenerateXMLTag(ITEM_TAG, cnpvText, null);
			}

			// Control XML
			string ControlXML = XMLParseMonkey.GenerateXMLTag(CONTROL_TAG, ((short)source.PromptControl.Type).ToString(), null);

			// Generate the inner XML
			string innerXML = XMLParseMonkey.GenerateXMLTag(TEXT_TAG, source.DisplayText, null)
				+ ControlXML 
				+ PromptSubItms; 
			
			// Generate the Outer Tag XML now
			xmlReturn = XMLParseMonkey.GenerateXMLTag(XMLParseMonkey.PROMPT_TAG, "", innerXML);

			return xmlReturn;
		}

		private static string GenerateTemplateXML(CNTemplate source)
		{
			string xmlReturn = "";

			// The raw text Data
			string rawTxtXML = XMLParseMonkey.GenerateXMLTag(TEXT_TAG, source.RawText, null);

			// The prompt Text
			string promptText = "";
			foreach (CNPrompt cnItm in source.Prompts)
			{
				promptText += XMLParseMonkey.GenerateXMLTag(ITEM_TAG, cnItm.Id.ToString(), null);
			}
			// A template with no prompts writes an empty <PROMPT/> tag.
			string promptXML = XMLParseMonkey.GenerateXMLTag(PROMPT_TAG,null, promptText);

			// The voice text
			string voiceTxtXML = "";
			// The VC tag is left out when the voice command is empty; reading the property here
			// also triggers a parse when needed.
			if (source.VoiceCommand.Length > 0)
				voiceTxtXML = XMLParseMonkey.GenerateXMLTag(VOICE_TAG, source.VoiceCommand, null);
			
			// Generate the inner XML
			string innerXML = rawTxtXML + promptXML + voiceTxtXML;
			
			// Generate the Outer Tag XML now
			xmlReturn = XMLParseMonkey.GenerateXMLTag(XMLParseMonkey.TEMPLATE_TAG, "", innerXML);

			return xmlReturn;
		}

		private static string GenerateXMLTag(string Tag, string valueString, string innerXML)
		{
			string returnXML = "";
			
			// We've got two known variations, Value, Special Value or <Tag/> Blank value
			if (valueString == null || valueString.Trim().Length == 0)
			{
				// Now we have to check for InnerXML -- in that case we indent the group tag...
				if (innerXML == null || innerXML.Trim().Length == 0)
				{
					// We could simplify by making these both blank, then concat them -- removing the need for the check
					returnXML = string.Format("<{0}/>",Tag);
				}
				else
				{
					// <TAG>{innerXML}</TAG>
					returnXML = string.Format("<{0}>{1}</{0}>",Tag, innerXML.Trim());					
				}
			}
			else
			{
				// If valueString contains "<" replace it with "less than"
				valueString = valueString.Replace("<", "less than");

				// If valueString contains ">" replace it with "greater than"
				valueString = valueString.Replace(">", "greater than");

				// If valueString contains a double quote replace it with a single quote
				valueString = valueString.Replace("\"", "'");

				// Encode the XML
				string EncodeStr = XmlConvert.EncodeNmToken(valueString.Trim());

				//to handle the special characters in the xml, which are not valid according to name grammar
				EncodeStr = EncodeStr.Replace("_x0020_", " ");
				
				if (innerXML == null || innerXML.Trim().Length == 0)
				{
					// <TAG VALUE="{valueString}"/> returns stuff like <NTEMPL VALUE="Hello World"/>
					returnXML = string.Format("<{0} {1}=\"{2}\" />", Tag, VALUE_TAG, EncodeStr);
				}
				else
				{
					// <TAG VALUE="{valueString}">{innerXML}</TAG>
					returnXML = string.Format("<{0} {1}=\"{2}\">{3}</{0}>",Tag, VALUE_TAG, EncodeStr, innerXML.Trim());
				}
                
			}

			// return our perfectly formatted XML
			return returnXML;
		}

		/// <summary>
		/// Every parse error is swallowed, so a bad XML leaves the fields null and callers fall
		/// back to defaults.
		/// </summary>
		static internal void Parse(object parseSource)
		{
            try
            {

                if (parseSource is CNTemplate)
                {
                    ParseTemplateXLM(parseSource as CNTemplate);
                }
                else if (parseSource is CNPrompt)
                {
                    ParsePromptXLM(parseSource as CNPrompt);
                }
                else
                {
                    System.Console.WriteLine("Unexpected type passed into parse monkey, parse skipped.");
                }
            }
            catch
            {
                System.Console.WriteLine("Error contents not parsiable");
            }
		}

		static internal void ParsePromptXLM(CNPrompt parseSource)
		{
			// Decode our XML value
			string XMLContent = System.Xml.XmlConvert.DecodeName(parseSource.PromptXLM);

			// If XMLContent contains "&" replace it with "&amp;"
			XMLContent = XMLContent.Replace("&", "&amp;");

			// Create a DataSet container of our data
			StringReader stringReader=new StringReader(XMLContent); 
			DataSet currentXmlValues = new DataSet();
			currentXmlValues.ReadXml(stringReader);

			// Were there any items present
			if (currentXmlValues.Tables != null)
			{
				// Get the text value of our prompt
				parseSource.DisplayText = XMLParseMonkey.GetTextTagValue(currentXmlValues);

				// Get the Control type
				if (currentXmlValues.Tables.Contains(CONTROL_TAG) && currentXmlValues.Tables[CONTROL_TAG].Columns.Contains(VALUE_TAG) && currentXmlValues.Tables[CONTROL_TAG].Rows.Count > 0)
				{
					// The CTL value holds the control type as a short number.
					parseSource.PromptControl.Type = (EPromptControlTypes)Convert.ToInt16(currentXmlValues.Tables[CONTROL_TAG].Rows[0][VALUE_TAG].ToString());
				}

				// Get the Help Values for our prompt
				if (currentXmlValues.Tables.Contains(ITEM_TAG) && currentXmlValues.Tables[ITEM_TAG].Columns.Contains(VALUE_TAG) && currentXmlValues.Tables[ITEM_TAG].Rows.Count > 0) 
				{
                    foreach (DataRow row in currentXmlValues.Tables[ITEM_TAG].Rows)
                    {
                        if (!row.IsNull(VALUE_TAG))
                        {
                            parseSource.PromptControl.AddValue(row[VALUE_TAG].ToString());
                        }
                    }
				}
			}
		}

		static string GetTextTagValue(DataSet ds)
		{
			return GetSimpleTagValue(TEXT_TAG, ds);
		}

		static string GetSimpleTagValue(string tag, DataSet ds)
		{
			// default value
			string result = "";

			// Do we have the tags we need?
			if (ds.Tables.Contains(tag) && ds.Tables[tag].Columns.Contains(VALUE_TAG) && ds.Tables[tag].Rows.Count > 0)
			{
				result = ds.Tables[tag].Rows[0][VALUE_TAG].ToString();
			}

			return result;
		}

		static void ParseTemplateXLM(CNTemplate parseSource)
		{
			// Decode our XML value
			string XMLContent = System.Xml.XmlConvert.DecodeName(parseSource.TemplateXML);

			// If XMLContent contains "&" replace it with "&amp;"
			XMLContent = XMLContent.Replace("&", "&amp;");

			// If XMLContent contains "%" replace it with "&#37;"
			XMLContent = XMLContent.Replace("%", "&#37;");

			// Create a DataSet container of our data
			StringReader stringReader=new StringReader(XMLContent); 
			DataSet currentXmlValues = new DataSet();
			currentXmlValues.ReadXml(stringReader);

			// Were there any items present
			if (currentXmlValues.Tables != null)
			{
				// Get the text value of our prompt
				parseSource.RawText = XMLParseMonkey.GetTextTagValue(currentXmlValues);

				// Get the Voice command used to bring us up...
				parseSource.VoiceCommand = XMLParseMonkey.GetSimpleTagValue(VOICE_TAG, currentXmlValues);

				// Get the list of Items to add to our Template
				if (currentXmlValues.Tables.Contains(PROMPT_TAG) && currentXmlValues.Tables.Contains(ITEM_TAG) && currentXmlValues.Tables[ITEM_TAG].Columns.Contains(VALUE_TAG) && currentXmlValues.Tables[ITEM_TAG].Rows.Count > 0)
				{
                    foreach (DataRow row in currentXmlValues.Tables[ITEM_TAG].Rows)
                    {
                        if (!row.IsNull(VALUE_TAG))
                        {
                            // Get out the fetch number
                            int fetchIdNo = Convert.ToInt32(row[VALUE_TAG].ToString());
                            // Ids with no cached prompt are skipped, so a later save drops them
                            // from the XML.
                            CNPrompt cnp = RallatoSysCache.ClinicalNoteTemplates.GetPromptById(fetchIdNo);
                            if (cnp != null)
                            {
                                parseSource.AppendPromptToPrompList(cnp);
                            }
                            else
                            {
                                System.Console.WriteLine("Prompt not found");
                            }
                        }
                    }
				}
			}
		}

	}
}

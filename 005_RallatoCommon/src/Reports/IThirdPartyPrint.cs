/*
 * Print data for a document: its format, untyped data, default printer and date string, plus
 * Field2 with Field2Value and a footer flag.
 */
using System;
using Rallato.Common.Documents;

namespace Rallato.Common.Reports
{
	public interface IThirdPartyPrint
	{
		Rallato.Common.Documents.EDocumentFormat DocumentFormat{get;}
		Object DocumentData {get;}
		String DefaultPrinterName {get;}
		String Date {get;}
		String Field2 {get;}
		String Field2Value {get;}
		bool IncludeFooters {get;}
		
	}
}

/*
 * Printing inputs for signature images: the default printer, the page layout, a footer flag and a
 * list of ISigImage entries.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Documents;

namespace Rallato.Common.Reports
{
	public interface IDocSigImageList {
		String DefaultPrinterName {get;}
		EDCPrinterPageLayoutSettings PageLayoutSetting {get;}
		bool IncludeFooters {get;}
		List<ISigImage> ISigImageList {get;}
	}
}

/*
 * Describes one signature: its description, note, signer name, date and ESignatureDataType. It
 * also holds raw image bytes with their height and width, plus lists of images, dates, field names
 * and field values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Rallato.Common.Documents;

namespace Rallato.Common.Reports
{
	public interface ISigImage
	{
		String SigDescription {get;}
		String SigNote {get;}
		ESignatureDataType SigDataType {get;}
		byte[] SigImage {get;}
		int SigImageHeight {get;}
		int SigImageWidth {get;}
		String SigName {get;}
		DateTime SigDate {get;}

		List<Image> ImageArray { get; }
		List<DateTime> DateArray { get; }
		List<String> FieldNameArray { get; }
		List<String> FieldValueArray { get; }
	}
}

/*
 * Asks how to save an edited document that several attachments share, then carries out the choice.
 * Only a dirty document triggers the dialog. The first radio option saves the shared document for
 * all attachments, the second splits off a new document for this attachment only, and cancelling
 * reloads the document and discards the edits. Manager events are suspended during the exchange
 * and resumed before returning. The result names the outcome, or stays Undefined when nothing was
 * saved.
 */
using System;
using Rallato.POAssist.Documents;
using Rallato.POAssist;

namespace Rallato.Document.CommonUtils.HelperForms
{
	public class DivergeDocumentForm
	{
		public static EDivergeDocumentResult LaunchAndSave(DCDocumentAttachment attachment)
		{
			EDivergeDocumentResult retval = EDivergeDocumentResult.Undefined;
			// A clean document returns Undefined without asking anything.
			if (attachment.Document.IsDirty)
			{
				attachment.Document.Manager.SuspendEvents();
				try
				{
					RadioMessageBox rmbMessageBox = new RadioMessageBox();
					rmbMessageBox.TextboxString = "The document that has been edited has other attachments.\r\nChanging this document will affect all document attachments.";
					rmbMessageBox.RadioOneString = "Change Document for All Attachments";
					rmbMessageBox.RadioTwoString = "Create New Document with changes for Current Attachment only";
					rmbMessageBox.MessageBoxIcon = System.Windows.Forms.MessageBoxIcon.Question;

					if (rmbMessageBox.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						// ButtonSelected 0 is the first radio option, which saves the changes for
						// all attachments.
						if (rmbMessageBox.ButtonSelected == 0)
						{
							DBOpResult dbResult = attachment.Document.DbUpdate();
							// NoActionRequired counts as success, the same as a completed save.
							if (dbResult.Result != EDBResult.keResultSucceed && dbResult.Result != EDBResult.keResultNoActionRequired)
							{
								// The document was changed on another workstation first, so it is
								// reloaded, which drops the local edits.
								if (dbResult.AdditionalInformation == EDBAdditionalInformation.keADOwnershipUpdateFailed)
								{
									System.Windows.Forms.MessageBox.Show(
										"This document has been modified on another workstation. You changes could not be applied",
										"Practice Office Suite",
										System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
									attachment.Document.Reload();
								}
								else
								{
									System.Windows.Forms.MessageBox.Show("Error saving page data", "Practice Office Suite",
										System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
								}

								retval = EDivergeDocumentResult.SaveFailed;
							}
							else
							{
								retval = EDivergeDocumentResult.SavedChangesForAll;
							}
						}
						else
						{
							// Gives this attachment its own document carrying the changes, leaving
							// the other attachments on the original.
							DBOpResult dbResult = attachment.DivergeDocument();
							if (dbResult.Result != EDBResult.keResultSucceed && dbResult.Result != EDBResult.keResultNoActionRequired)
							{
								System.Windows.Forms.MessageBox.Show("Error saving page data", "Practice Office Suite",
									System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
								// This return skips ResumeEvents below, so events are resumed here.
								attachment.Document.Manager.ResumeEvents();
								return EDivergeDocumentResult.SaveFailed;
							}

							retval = EDivergeDocumentResult.SavedAsNewDocument;
						}
					}
					else
					{
						// Cancelling reloads the document, discarding the edits; the result stays
						// Undefined.
						attachment.Document.Reload();
					}
				}
				catch (Exception e)
				{
					// Errors are only logged. The method returns whatever retval held when the
					// exception occurred.
					Console.WriteLine("An error occurred in diverge document :" + e.Message);
				}
				attachment.Document.Manager.ResumeEvents();
			}
			return retval;
		}
	}
}

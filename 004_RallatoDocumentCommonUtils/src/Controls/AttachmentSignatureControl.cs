/*
 * Combines a signature pad, a name box and a date picker into one control. In its constructor it
 * tries to connect the configured signing device to the pad. It relays the pad's SignatureChanged
 * event and can lock all three inputs through ReadOnly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Shared.Forms;
using Rallato.Shared.Nondb;
using PMTS.PMTSTo3rdParty.Interfaces.Signature;

namespace Rallato.Document.CommonUtils.Controls
{
   public partial class AttachmentSignatureControl : UserControl
   {
      public AttachmentSignatureControl()
      {
         InitializeComponent();

         // if we are not in designmode, then go get the signing device
         if( !DesignMode )
         {
            GetSigningDevice();
         }
      }

      [Category("Signature Data")]
      [Description("Event to notified registered listeners when the selection has changed.")]
      public event Rallato.ESignControl.SignatureChangedHandler SignatureChanged;

      [Category("Signature Data")]
      [Description("Sets the text version of the signature")]
      public string SignatureName
      {
         get { return nameTextBox.Text; }
         set { nameTextBox.Text = value; }
      }

      [Category("Signature Data")]
      [Description("Sets the Date tied to the signature")]
      public DateTime SignatureTime
      {
         get { return rallatoDateTimePicker1.Value; }
         set { rallatoDateTimePicker1.Value = value; }
      }

      public object SignatureData
      {
         get { return eSignControl1.SignatureData; }
         set { eSignControl1.SignatureData = value; }
      }

      private bool m_isReadOnly = false;
      [Category("Behavior")]
      [Description("Locks all the sub controls when in readonly mode.")]
      public bool ReadOnly
      {
         set
         {
            // Changing only on a real change skips redundant updates; the name box stays focusable
            // but read-only, while the pad and date picker are disabled.
            if (value != m_isReadOnly)
            {
               m_isReadOnly = value;
               eSignControl1.Enabled = !m_isReadOnly;
               rallatoDateTimePicker1.Enabled = !m_isReadOnly;
               nameTextBox.ReadOnly = m_isReadOnly;
            }
         }
         get { return m_isReadOnly; }
      }

      private void GetSigningDevice()
      {
         // The pad keeps no device when the id is empty or "DEFAULT", when no DLL path is found,
         // or when that file is missing.
         string sigDevId = SignatureDevice.GetCurrentSigningDeviceId();
         eSignControl1.SignatureDevice = null;
         string signDllLocation = string.Empty;
         if (sigDevId != string.Empty && sigDevId != "DEFAULT")
         {
            signDllLocation = SignatureDevice.GetSigningDeviceDllPath(sigDevId);

            if (signDllLocation != string.Empty && System.IO.File.Exists(signDllLocation))
            {
               eSignControl1.SignatureDevice = SignatureDevice.CreateDeviceInstance(signDllLocation);
               // A device that loads but reports it is not connected is dropped, so the pad is
               // left without one.
               if (eSignControl1.SignatureDevice != null && false == eSignControl1.SignatureDevice.Connected)
               {
                  eSignControl1.SignatureDevice = null;
               }
            }
         }
      }

      private void eSignControl1_SignatureChanged(bool hasSignature)
      {
         // Relays the pad's flag unchanged to outside listeners.
         if (SignatureChanged != null)
            SignatureChanged(hasSignature);
      }
   }
}

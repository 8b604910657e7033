using System.Windows.Forms;
using Rallato.Persist;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// This class is designed to show "coming soon"
    /// functions for developers, before
    /// the system becomes complete.
    /// </summary>
    public static class Stub
    {
        /// <summary>
        /// The stub function, shows a message specified.
        /// </summary>
        /// <param name="message">The message to show.</param>
        public static void Message(string message)
        {
            // Shows the given message in a plain box titled "Stub Message" with an OK button only.
            MessageBox.Show(message, "Stub Message");
        }
    }
}

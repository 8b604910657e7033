/*
 * Signals a proposed note value outside 0 through the note's UpperLimit. The constructor writes
 * that text to the console but does not pass it to the base Exception.
 */
namespace Rallato.Perio.Preferences
{
    using System;

    /// <summary>
    /// Summary description for NoteOutOfRange.
    /// </summary>
    public class NoteOutOfRange : Exception
    {
        public NoteOutOfRange(Note note, int proposedValue)
        {
            String text = "NoteType:" + note.TypeDisplayString + " can not have value:" + proposedValue + " Out of Legal Range (0-" + note.UpperLimit + ")";
            Console.WriteLine(text);
        }
    }
}

using System;
using System.Drawing;
using System.Web.UI;

/// <summary>
/// The message box every page holds as MessageBox: hidden on each load, shown with a text by Show.
/// </summary>
public partial class Message : UserControl
{
    /// <summary>
    /// The kinds of message; the spellings the pages use of one kind share its value.
    /// </summary>
    public enum MessageType
    {
        Error = 0,
        error = Error,
        Information = 1,
        Success = 2,
        success = Success,
        Sucess = Success
    }

    public void Show(MessageType type, string text)
    {
        lblMessage.ForeColor = new[] { Color.Red, Color.Blue, Color.Green }[(int)type];
        lblMessage.Text = text;
        Visible = true;
    }
}

using System;
using System.Drawing;
using System.Web.UI;

/// <summary>
/// The message box every page holds as MessageBox: hidden on each load, shown with a text by Show.
/// </summary>
public partial class Message : UserControl
{
    public enum MessageType
    {
        Error,
        Information,
        Success
    }

    public void Show(MessageType type, string text)
    {
        // The colours are picked by the enum's value, so their order must follow MessageType:
        // Error red, Information blue, Success green.
        lblMessage.ForeColor = new[] { Color.Red, Color.Blue, Color.Green }[(int)type];
        lblMessage.Text = text;
        Visible = true;
    }
}

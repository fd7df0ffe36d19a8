/*
 * Shows a blocking error box over the static Parent window, which the main window sets at startup;
 * the constructor only calls Show.
 */
using Gtk;

public class Error {

    public static Window Parent=null;

    public Error(string message) {
        Show(message);
    }

    public static void Show(string message) {
        var d = new MessageDialog(Parent, DialogFlags.Modal, MessageType.Error, ButtonsType.Ok, message);
        d.Title = "Error";
        d.SetDefaultSize(400, 300);
        d.Modal = false;
        d.Run();
        d.Destroy();
    }
}

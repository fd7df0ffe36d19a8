/*
 * Vertical box holding one flat find-icon button from icons.dll, packed at the top without
 * expanding and unable to take focus.
 */
using System.Reflection;
using Gtk;

public class LeftSideBar : VBox {

    public LeftSideBar() {
        var fin=new Button();
        var assm=Assembly.LoadFrom("icons.dll");
        var fin_image=new Image(assm, "find.png");
        fin.Image=fin_image;
        fin.HasFocus=false;
        fin.CanFocus=false;
        fin.Relief=ReliefStyle.None;

        PackStart(fin, false, false, 0);
    }
}

/*
 * A frame fixed at 27 pixels high holding one flat find-icon button that cannot take focus, so
 * clicking it leaves keyboard focus where it was.
 */
using Gtk;
using System.Reflection;

public class FindBar : Frame {

    public FindBar() {
        this.HeightRequest=27;
        var box=new HBox();
        var find=new Button();
        var assembly=Assembly.LoadFrom("icons.dll");
        var find_image=new Image(assembly, "find.png");
        find.Image=find_image;
        find.HasFocus=false;
        find.CanFocus=false;
        find.Relief=ReliefStyle.None;
        box.PackStart(find, false, false, 0);

        Add(box);
        Show();
    }
}

/*
 * A status row whose items, left to right and divided by separators, are About, Console and Find
 * icon buttons, a type label, a line label and a progress bar. The buttons are public so the
 * window can attach its handlers, and none can take focus. Both setters pad their text with
 * spaces.
 */
using System;
using System.Reflection;
using Gtk;

public class StatusBar : HBox {

    public Label Type;
    public Label Lineno;
    public Progress Prog;

    public Button Find;
    public Button About;
    public Button Console;

    public StatusBar() {
        Homogeneous=false;
        Spacing=5;
        // Progress starts its timer on construction, so the bar keeps ticking even while the
        // window hides it.
        Prog=new Progress();

        Type=new Label();
        SetType("Writable");
        Lineno=new Label();
        SetLineNo("187: 27");

        var separator1=new VSeparator();
        var separator2=new VSeparator();
        var separator3=new VSeparator();
        var separator4=new VSeparator();
        var separator5=new VSeparator();
        var separator6=new VSeparator();

        var assembly=Assembly.LoadFrom("icons.dll");

        Find=new Button();
        Find.Image=new Image(assembly, "find.png");
        Find.Relief=ReliefStyle.None;
        Find.CanFocus=false;

        About=new Button();
        About.Image=new Image(assembly, "anchor.png");
        About.Relief=ReliefStyle.None;
        About.CanFocus=false;

        Console=new Button();
        Console.Image=new Image(assembly, "console.png");
        Console.Relief=ReliefStyle.None;
        Console.CanFocus=false;

        PackStart(separator1, false, false, 0);

        PackStart(About, false, false, 0);

        PackStart(separator2, false, false, 0);

        PackStart(Console, false, false, 0);

        PackStart(separator3, false, false, 0);

        PackStart(Find, false, false, 0);

        PackStart(separator4, false, false, 0);

        PackStart(Type, false, false, 0);

        PackStart(separator5, false, false, 0);

        PackStart(Lineno, false, false, 0);

        PackStart(separator6, false, false, 0);

        PackStart(Prog, false, false, 0);

    }

    public virtual void SetType(string type) {
        // A leading space and a long run of trailing spaces widen the label; SetType("Writable")
        // gives " Writable" followed by that padding.
        Type.Text=$" {type}                                       ";
    }

    public virtual void SetLineNo(string no) {
        // SetLineNo("187: 27") gives " 187: 27" followed by five spaces.
        Lineno.Text=$" {no}     ";
    }
}

using Gtk;
using System;
using System.Reflection;

public class XButton : VBox {

    public Button Btn;
    public Label Lab;

    public XButton(Gtk.Image image, string text) {
        Gdk.Color color = new Gdk.Color(0, 0, 150);
        ModifyBg(Gtk.StateType.Normal, color);
        ModifyBase(Gtk.StateType.Normal, color);
        Btn = new Button();
        Btn.Image = image;
        Btn.Relief = Gtk.ReliefStyle.None;
        Btn.CanFocus = false;
        Lab = new Label();
        Lab.Text = text;
        PackStart(Btn, false, false, 0);
        PackStart(Lab, false, false, 0);
    }
}

public class XTool : HBox {

    public ComboBox Combo;
    public XButton Run;
    public XButton Todo;
    public Label Spinlab;
    public SpinButton Spinner;
    public XLcd Xlcd;

    public XTool(uint width) {

        Homogeneous = false;
        Spacing = 5;

        Xlcd = new XLcd();

        Assembly asm = Assembly.LoadFrom("icons.dll");
        Combo = ComboBox.NewText();
        Combo.AppendText("Debug");
        Combo.AppendText("Release");
        Combo.Changed += OnComboBoxChanged;
        Run = new XButton(new Gtk.Image(asm, "run.png"), "Run");
        Todo = new XButton(new Gtk.Image(asm, "todo.png"), "Todo");

        Spinlab = new Label();
        Spinlab.Text = "Explorer Width: ";
        Spinner = new SpinButton(0, 50, 1);

        // Right-aligned and vertically centred with no scaling, so the combo keeps its natural
        // size.
        Alignment align = new Alignment(1.0f, 0.5f, 0f, 0f);
        align.Add(Combo);
        PackStart(Run, false, false, 5);
        PackStart(Todo, false, false, 10);
        PackStart(align, false, false, 15);
        // Padding for the LCD is width minus 70 minus norm; for width 1000 and a 100-pixel combo,
        // norm is 186 and the padding 744. Since the values are uint, a width below 70 + norm
        // wraps around instead of going negative.
        uint norm = (uint)(Combo.SizeRequest().Width + 86);
        PackStart(Xlcd, false, false, width - 30 - 20 - 20 - norm);
    }

    public virtual void OnComboBoxChanged(object sender, object e) {
        TreeIter iter;
        // GetActiveIter returns false when no entry is chosen, so nothing is printed then.
        if (Combo.GetActiveIter(out iter))
            Console.WriteLine(Combo.Model.GetValue(iter, 0));
    }
}

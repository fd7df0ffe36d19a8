/*
 * Draws a fixed 344 by 46 pixel panel styled like an LCD. On each expose it strokes two nested
 * rounded outlines, paints one-pixel lines from two colour tables as a gradient, and writes Build
 * near the top. DrawRoundedRectangle only lays down a path, which OnExpose colours and strokes.
 */
using Cairo;
using Gtk;
using System;

public class XLcd : DrawingArea {

    /// <summary>
    /// Constructs the LCD-typed widget for displaying messages.
    /// </summary>
    public XLcd() {
        // OnExpose draws with the same 344 and 46 held in w and h, so the two must change
        // together.
        SetSizeRequest(344, 46);
        ExposeEvent += new ExposeEventHandler(OnExpose);
    }

    public virtual void OnExpose(object sender, object e) {
        // A new Cairo context is made on every expose and disposed, with its target surface, at
        // the end.
        Context gr = Gdk.CairoHelper.Create(GdkWindow);
        int w = 344;
        int h = 46;
        // The path survives the Restore inside DrawRoundedRectangle, since cairo does not save the
        // path with its state, so the Stroke below draws it.
        DrawRoundedRectangle(gr, 0, 0, w, h, 5);
        gr.Color = HtmlColor("#606060");
        gr.LineWidth = 1;
        gr.Stroke();

        gr.Color = HtmlColor("#bac3c8");
        DrawRoundedRectangle(gr, 1, 1, w - 2, h - 2, 5);
        gr.LineWidth = 1;
        gr.Stroke();

        // The two colour lists are interleaved: evenRows colours the even rows (2, 4, ..., 42) and
        // oddRows the odd rows (3, 5, ..., 45). Together they make a one-pixel vertical gradient.
        string[] evenRows = new string[] { "#f0f8ff", "#eff7ff", "#f0f8fd", "#eff6fb", "#eef6fa", "#edf4f8", "#ebf1f7", "#e9f0f6", "#e4edf3", "#e3ebf2", "#e0e9f1", "#d6dee3", "#d7dde3", "#d6dde2", "#d6dce2", "#d5dce2", "#d5dbe1", "#d4dbe2", "#d2dbe2", "#cfdae3", "#cdd8e4" };
        string[] oddRows = new string[] { "#e8f1f9", "#eaf1f8", "#eaf0f6", "#e9eff4", "#e8eef3", "#e6edf1", "#e4eaf0", "#e1e9ef", "#dde7ec", "#dbe5eb", "#d1d9dd", "#d1d9dd", "#d1d8dc", "#d1d7dd", "#d1d8dc", "#d1d7dd", "#d0d7dc", "#cfd6dd", "#ced6dd", "#cbd5dd", "#c9d3de", "#c7d2de" };

        for (int i = 0; i < evenRows.Length; i++) {
            int pos = 2 * i;
            gr.Color = HtmlColor(evenRows[i]);
            gr.MoveTo(2, 2 + pos);
            gr.LineTo(w, 2 + pos);
            gr.Stroke();
        }

        for (int i = 0; i < oddRows.Length; i++) {
            int pos = 2 * i;
            gr.Color = HtmlColor(oddRows[i]);
            gr.MoveTo(2, 3 + pos);
            gr.LineTo(w, 3 + pos);
            gr.Stroke();
        }

        gr.Color = HtmlColor("#000000");
        gr.LineWidth = 1;
        gr.MoveTo(5, h / 2.0);
        gr.LineTo(w - 10, h / 2.0);
        gr.SelectFontFace("Courier 10 Pitch", FontSlant.Normal, FontWeight.Normal);
        gr.SetFontSize(10);
        TextExtents text = gr.TextExtents("Build");
        // The x start is one text width left of the centre, so the word ends at the centre; h / 4
        // = 11.5 is the baseline.
        gr.MoveTo(w / 2.0 - text.Width, h / 4.0);
        gr.ShowText("Build");

        gr.Target.Dispose();
        gr.Dispose();
    }

    /// <summary>
    /// Alpha is always 1; for example "#000000" gives (0, 0, 0, 1).
    /// </summary>
    public virtual Cairo.Color HtmlColor(string html) {
        System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml(html);
        return new Cairo.Color(color.R / 255.0, color.G / 255.0, color.B / 255.0, 1.0);
    }

    /// <summary>
    /// Returns the first smallest value; an empty array throws at arr[0].
    /// </summary>
    public virtual double Min(double[] arr) {
        int ind = 0;
        for (int i = 1; i < arr.Length; i++) {
            if (arr[i] < arr[ind])
                ind = i;
        }
        return arr[ind];
    }

    public virtual void DrawRoundedRectangle(Context gr, double x, double y, double width, double height, double radius) {
        gr.Save(); // Save current cairo state.
        // For example width 20, height 6 and radius 5 give radius 3, half the height, so the top
        // and bottom arcs just meet.
        if (radius > height / 2 || radius > width / 2)
            radius = Min(new double[] { height / 2, width / 2 });
        gr.MoveTo(x, y + radius);
        gr.Arc(x + radius, y + radius, radius, Math.PI, -Math.PI / 2);
        gr.LineTo(x + width - radius, y);
        gr.Arc(x + width - radius, y + radius, radius, -Math.PI / 2, 0);
        gr.LineTo(x + width, y + height - radius);
        gr.Arc(x + width - radius, y + height - radius, radius, 0, Math.PI / 2);
        gr.LineTo(x + radius, y + height);
        gr.Arc(x + radius, y + height - radius, radius, Math.PI / 2, Math.PI);
        gr.ClosePath();
        gr.Restore(); // Restore last cairo state.
    }
}

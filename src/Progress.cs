/*
 * A GLib timeout ticks the bar every 100 ms from construction until OnQuit removes it. With Mode
 * true the bar pulses; with Mode false it fills step by step.
 */
using System;
using Gtk;

public class Progress : ProgressBar {

    public bool Mode;
    public uint Timer;

    public Progress() {
        Mode=true;
        Text=string.Empty;
        Orientation=ProgressBarOrientation.LeftToRight;
        Timer=GLib.Timeout.Add(100, ProgressTimeout);
    }

    public virtual void OnQuit() {
        GLib.Source.Remove(Timer);
    }

    public virtual bool ProgressTimeout() {
        var fraction=0.0;
        if (Mode) {
            Pulse();
        }
        else {
            // In determinate mode the bar advances by 0.01 a tick and wraps past 1.0.
            fraction=Fraction + 0.010;
            // From 0.995, the next value is 1.005, which resets to 0.0.
            if (fraction > 1.00) {
                fraction=0.0;
            }
            Fraction=fraction;
        }
        // Returning true keeps the timeout firing.
        return true;
    }
}

/*
 * Wraps log4net so that each message is logged under a logger named after the method that called
 * into Logger. log4net is configured from XML only once, on the first logger request.
 */
using System.Reflection;
using System.Text;
using log4net;
using log4net.Config;

public class Logger {

    public static bool IsLoaded=false;

    public static ILog Log {
        get {
            // The first frame outside Logger is the calling method, so each one gets a logger named
            // after itself, also through the helpers below.
            var trace=new System.Diagnostics.StackTrace();
            var frame=1;
            while (trace.GetFrame(frame).GetMethod().DeclaringType == typeof(Logger))
                frame++;
            var callingFrame=trace.GetFrame(frame);
            var callingMethod=callingFrame.GetMethod();
            var callingMethodName = new StringBuilder();
            callingMethodName.AppendFormat("{0}.{1}", callingMethod.ReflectedType.FullName, callingMethod.Name);
            var parameters=callingMethod.GetParameters();
            string[] parameterTypes=new string[parameters.Length];
            if (parameters.Length > 0) {
                for (int i=0; i < parameters.Length; i++)
                    parameterTypes[i]=parameters[i].ToString();
                // Parameter strings are joined with commas and appended straight after the method
                // name. Called from Foo.Bar(string s), this yields Foo.BarSystem.String s.
                callingMethodName.Append(string.Join(",", parameterTypes));
            }
            return GetLogger(callingMethodName.ToString());
        }
    }

    public static ILog GetLogger(string loggerName) {
        // IsLoaded lets XmlConfigurator.Configure run only on the first request; later calls go
        // straight to LogManager.
        if (!IsLoaded) {
            XmlConfigurator.Configure();
            IsLoaded=true;
        }
        return LogManager.GetLogger(loggerName);
    }

    /// <summary>
    /// Each helper reads Log anew, so every message takes a fresh stack trace.
    /// </summary>
    public static void Debug(string text) {
        Log.Debug(text);
    }

    public static void Info(string text) {
        Log.Info(text);
    }

    public static void Warn(string text) {
        Log.Warn(text);
    }

    public static void Error(string text) {
        Log.Error(text);
    }

    public static void Fatal(string text) {
        Log.Fatal(text);
    }
}

using System.Reflection;
using System.Text;
using log4net;
using log4net.Config;

public class Logger {

    public static bool IsLoaded=false;

    public static ILog Log {
        get {
            // Frame 1 is the caller of this getter, so each calling method gets a logger named
            // after itself.
            var callingFrame=new System.Diagnostics.StackTrace().GetFrame(1);
            var callingMethod=callingFrame.GetMethod();
            var callingMethodName = new StringBuilder();
            callingMethodName.AppendFormat("{0}.{1}", callingMethod.ReflectedType.FullName, callingMethod.Name);
            var parameters=callingMethod.GetParameters();
            string[] parameterTypes=new string[parameters.Length];
            if (parameters.Length > 0) {
                for (int i=0, parametersLength=parameters.Length; i < parametersLength; i++)
                    parameterTypes[i]=parameters[i].ToString();
                // Parameter types are joined straight onto the method name with no separator, e.g.
                // "Foo.Bar" plus "System.String s".
                callingMethodName.Append(string.Join(",", parameterTypes));
            }
            return GetLogger(callingMethodName.ToString());
        }
    }

    public static ILog GetLogger(string loggerName) {
        // log4net is configured once, lazily, on the first logger request; IsLoaded is not locked,
        // so two threads racing here may configure twice.
        if (!IsLoaded) {
            XmlConfigurator.Configure();
            IsLoaded=true;
        }
        return LogManager.GetLogger(loggerName);
    }

    /// <summary>
    /// Each helper builds its logger from the stack, so the name is this helper, not the code that
    /// called it.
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

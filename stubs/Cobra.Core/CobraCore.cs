// Stand-in for Cobra.Core, the Cobra language runtime, which no registry serves here: only the
// members that the program's translated code calls, written from those calls.
using System;

namespace Cobra.Core {

    public static class CobraCore {

        // Nil and assert checks are on, as in a Cobra build with contracts enabled.
        public static bool _willCheckNil = true;
        public static bool _willCheckAssert = true;

        /// <summary>
        /// Runs the Cobra unit tests compiled into the program. The translated program keeps none,
        /// so there is nothing to run.
        /// </summary>
        public static void RunAllTests() {
        }

        public static void PrintDebuggingTips() {
            Console.Error.WriteLine("An unhandled exception occurred. The stack trace above names the failing member;");
            Console.Error.WriteLine("the Cobra source site of a failed check is given in its message.");
        }
    }

    /// <summary>Where a check sits in the Cobra source.</summary>
    public class SourceSite {

        readonly string text;

        public SourceSite(string fileName, int lineNum, string className, string memberName, object thisObj) {
            text = $"{fileName}:{lineNum} in {className}.{memberName}";
        }

        public override string ToString() {
            return text;
        }
    }

    /// <summary>A failed assert; expressions holds the checked source text and its values.</summary>
    public class AssertException : Exception {

        public AssertException(SourceSite sourceSite, object[] expressions, object thisObj, object info)
            : base($"assert failed at {sourceSite}: {expressions[1]}") {
        }
    }

    public class PrintStringMaker {

        /// <summary>Cobra prints nil as "nil" and every other value by its ToString.</summary>
        public string MakeString(object value) {
            return value == null ? "nil" : value.ToString();
        }
    }

    public static class CobraImp {

        public static PrintStringMaker _printStringMaker = new PrintStringMaker();

        /// <summary>Gives the value back, or throws naming the source text and its site when it is null.</summary>
        public static T CheckNonNil<T>(object obj, string sourceText, T value, string fileName, int lineNum, string className, string memberName, object thisObj) {
            if (value == null)
                throw new NullReferenceException($"{sourceText} is nil at {new SourceSite(fileName, lineNum, className, memberName, thisObj)}");
            return value;
        }

        public static object GetPropertyValue(object obj, string propertyName) {
            return obj.GetType().GetProperty(propertyName).GetValue(obj, null);
        }

        public static void PrintLine(string text) {
            Console.WriteLine(text);
        }
    }
}

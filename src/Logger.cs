/*
 * Writes colored text to the output box on the main form, through one shared instance created by
 * the static constructor. Each instance method checks InvokeRequired and, from another thread,
 * re-invokes itself on the box's thread through Invoke, which waits for it to finish. On that
 * thread it appends the text, moves the caret to the end and scrolls there. The static helpers
 * forward to the shared instance.
 */
using System;
using System.Drawing;

namespace FileWatcher
{
    public sealed class Logger
    {
        private static readonly Logger instance;

        static Logger()
        {
            instance = new Logger();
        }

        public static Logger Instance
        {
            get
            {
                return instance;
            }
        }
        
        private Logger() {

        }

        /// <summary>
        /// The color defaults to black when null; Print adds no newline, so LogLine uses it to put
        /// the time stamp on the same line as the text.
        /// </summary>
        public void Print(string str, Color? color = null){
            if(Form1.Instance.textBox2.InvokeRequired){
                // The delegate's signature matches Print, so the same arguments, including a null
                // color, pass through unchanged.
                SetTextCallback d = new SetTextCallback(Print);
                Form1.Instance.textBox2.Invoke(d, new object[] { str, color });
            }else{
                Form1.Instance.textBox2.AppendText(str, color  ?? Color.Black);
                // Putting the selection at the end of the text before ScrollToCaret keeps the
                // newest output in view.
                Form1.Instance.textBox2.SelectionStart = Form1.Instance.textBox2.Text.Length;
                Form1.Instance.textBox2.ScrollToCaret();
            }
        }

        public void PrintLine(string str, Color? color = null){
            if(Form1.Instance.textBox2.InvokeRequired){
                SetTextCallback d = new SetTextCallback(PrintLine);
                Form1.Instance.textBox2.Invoke(d, new object[] { str, color });
            }else{
                Form1.Instance.textBox2.AppendText(str + Environment.NewLine, color  ?? Color.Black);
                Form1.Instance.textBox2.SelectionStart = Form1.Instance.textBox2.Text.Length;
                Form1.Instance.textBox2.ScrollToCaret();
            }
        }

        /// <summary>
        /// Same as PrintLine, but the color defaults to red instead of black; an explicit color
        /// still wins.
        /// </summary>
        public void ErrorLine(string str, Color? color = null)
        {
            if (Form1.Instance.textBox2.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(ErrorLine);
                Form1.Instance.textBox2.Invoke(d, new object[] { str, color });
            }
            else
            {
                Form1.Instance.textBox2.AppendText(str + Environment.NewLine, color ?? Color.Red);
                Form1.Instance.textBox2.SelectionStart = Form1.Instance.textBox2.Text.Length;
                Form1.Instance.textBox2.ScrollToCaret();
            }
        }

        public void LogLine(string str)
        {
            // "R" gives the RFC1123 form, which is in GMT. The stamp and the text are written
            // together on the box's thread, so output from other threads cannot land between them.
            if(Form1.Instance.textBox2.InvokeRequired){
                Form1.Instance.textBox2.Invoke(new Action<string>(LogLine), str);
                return;
            }
            Print(DateTime.UtcNow.ToString("R") + " ", Color.Maroon);
            PrintLine(str);
        }

        /// <summary>
        /// Like LogLine, but the message after the maroon stamp is always red.
        /// </summary>
        public void LogErrorLine(string str)
        {
            if(Form1.Instance.textBox2.InvokeRequired){
                Form1.Instance.textBox2.Invoke(new Action<string>(LogErrorLine), str);
                return;
            }
            Print(DateTime.UtcNow.ToString("R") + " ", Color.Maroon);
            PrintLine(str, Color.Red);
        }


        public static void WriteLine(string str){
            Logger.Instance.PrintLine(str);
        }

        public static void Error(string str)
        {
            Logger.Instance.ErrorLine(str);
        }

        public static void Log(string str)
        {
            Logger.Instance.LogLine(str);
        }

        public static void LogError(string str)
        {
            Logger.Instance.LogErrorLine(str);
        }

        /// <summary>
        /// Matches the signature of Print, PrintLine and ErrorLine so each can marshal itself
        /// through Invoke.
        /// </summary>
        private delegate void SetTextCallback(string str, Color? color);
    }
}

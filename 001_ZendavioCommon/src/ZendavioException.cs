/*
 * Holds the details of a caught exception for reporting, and defines the XML layout of an error
 * report. ZendavioException stores the exception, report file path, prefix, page and report text
 * once in its constructor and exposes them through read-only properties. ExceptionNoLog is an
 * exception that carries only a message. The report class and its child classes map through
 * XmlSerializer attributes onto a root element with exception, sqlhistory and modules children and
 * several attributes.
 */
namespace Zendavio.Common
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    public class ZendavioException
    {
         private string fExceptionPage;
         private Exception fExc;
         /// <summary>
         /// The constructor always overwrites these empty-string initial values, so a null argument
         /// leaves its field null.
         /// </summary>
         private string fExceptionReportFilePath = string.Empty;
         private string fExceptionPrefix = string.Empty;
         private string fExceptionReport = string.Empty;

         public ZendavioException(Exception aException, string aExceptionReportFilePath, string aExceptionPrefix, string aExceptionPage, string aExceptionReport)
         {
             fExc = aException;
             fExceptionReportFilePath = aExceptionReportFilePath;
             fExceptionPrefix = aExceptionPrefix;
             fExceptionPage = aExceptionPage;
             fExceptionReport = aExceptionReport;
         }

         public System.Exception Exception
         {
             get
             {
                 return (fExc);
             }
         }

         public string ExceptionReportFilePath
         {
             get
             {
                 return (fExceptionReportFilePath);
             }
         }

         public string ExceptionReportFile
         {
             get
             {
                 // Drops the folder and the extension, so a stored path "logs/err42.xml" yields
                 // "err42".
                 return (Path.GetFileNameWithoutExtension(fExceptionReportFilePath));
             }
         }

         public string ExceptionPrefix
         {
             get
             {
                 return (fExceptionPrefix);
             }
         }

         public string ExceptionPage
         {
             get
             {
                 return (fExceptionPage);
             }
         }

         public string ExceptionReport
         {
             get
             {
                 return (fExceptionReport);
             }
         }

    }

    /// <summary>
    /// Повторная обработка исключения без его записи в файл
    /// </summary>
    [Serializable]
    public class ExceptionNoLog : Exception
    {
        /// <summary>
        /// Passes only the message to the base class; no inner exception is kept.
        /// </summary>
        public ExceptionNoLog(string message): base(message)
        { }
    }

    /// <summary>
    /// With an empty namespace the root element is written without one, and the Unqualified forms
    /// below keep the child elements unprefixed as well.
    /// </summary>
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class report
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public reportException exception;

        /// <summary>
        /// Serialized as a sqlhistory element holding one command element per entry, each with
        /// thread and time attributes and the command text as its content.
        /// </summary>
        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("command", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public reportCommand[] sqlhistory;

        /// <summary>
        /// Each reportModule becomes a module element inside modules, with its version as an
        /// attribute.
        /// </summary>
        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("module", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public reportModule[] modules;

        /// <summary>
        /// All attributes are plain strings, so XmlSerializer writes the counter and time exactly
        /// as they were given and does not format them.
        /// </summary>
        [XmlAttribute()]
        public string timestampcounter;

        [XmlAttribute()]
        public string time;

        [XmlAttribute()]
        public string module;

        [XmlAttribute()]
        public string version;

        [XmlAttribute()]
        public string username;
    }

    public class reportException
    {

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string classname;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string message;
       
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string address;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string stack;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string describe;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string detailinfo;
    }

    public class reportModule
    {
        [XmlAttribute()]
        public string version;

        /// <summary>
        /// XmlText makes this value the element's inner text rather than a child element.
        /// </summary>
        [XmlText]
        public string Value;
    }

    public class reportCommand
    {
        [XmlAttribute()]
        public string thread;

        [XmlAttribute()]
        public string time;

        [XmlText]
        public string Value;
    }
}

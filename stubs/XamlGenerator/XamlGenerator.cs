// Stand-in for the Windows Phone build's XAML step: from each .xaml, the partial class with a field
// for each x:Name and InitializeComponent(), which loads the view and then finds each field.
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;

namespace XamlGenerator
{
    [Generator]
    public class XamlGenerator : IIncrementalGenerator
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var views = context.AdditionalTextsProvider
                .Where(file => file.Path.EndsWith(".xaml"))
                .Combine(context.CompilationProvider.Select((compilation, token) => compilation.AssemblyName));
            context.RegisterSourceOutput(views, (output, view) => output.AddSource(
                Path.GetFileName(view.Left.Path) + ".g.cs",
                Generate(Path.GetFileName(view.Left.Path), view.Left.GetText().ToString(), view.Right)));
        }

        private static string Generate(string file, string xaml, string assembly)
        {
            XElement root = XElement.Parse(xaml);
            string fullName = (string)root.Attribute(X + "Class");
            int dot = fullName.LastIndexOf('.');
            StringBuilder fields = new StringBuilder();
            StringBuilder finds = new StringBuilder();
            foreach (XElement element in root.Descendants().Where(e => e.Attribute(X + "Name") != null))
            {
                string name = (string)element.Attribute(X + "Name");
                string type = string.Format("global::{0}.{1}", Namespace(element), element.Name.LocalName);
                fields.AppendFormat("        internal {0} {1};\n", type, name);
                finds.AppendFormat("            this.{1} = ({0})this.FindName(\"{1}\");\n", type, name);
            }
            // Here InitializeComponent loads the view again on every call. The Windows Phone
            // build's version returns at once after the first call.
            return string.Format(
@"namespace {0}
{{
    public partial class {1}
    {{
{2}
        public void InitializeComponent()
        {{
            global::System.Windows.Application.LoadComponent(this, new global::System.Uri(""/{3};component/{4}"", global::System.UriKind.Relative));
{5}        }}
    }}
}}
", fullName.Substring(0, dot), fullName.Substring(dot + 1), fields, assembly, file, finds);
        }

        // The XAML namespace of Silverlight's controls, or the one that a clr-namespace names.
        private static string Namespace(XElement element)
        {
            string xmlns = element.Name.NamespaceName;
            return xmlns.StartsWith("clr-namespace:") ? xmlns.Substring(14).Split(';')[0] : "System.Windows.Controls";
        }
    }
}

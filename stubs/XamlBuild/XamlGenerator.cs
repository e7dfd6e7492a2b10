// Stand-in for the phone SDK's XAML build step: for each XAML file with an x:Class it emits that
// class's x:Name fields and InitializeComponent, which loads the XAML through Application.LoadComponent.
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;

namespace XamlBuild
{
    [Generator]
    public class XamlGenerator : IIncrementalGenerator
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        // The namespaces that the XAML loader looks in for an element of the default xmlns.
        static readonly string[] DefaultNamespaces = { "System.Windows", "System.Windows.Controls", "System.Windows.Controls.Primitives", "System.Windows.Media.Animation" };

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var files = context.AdditionalTextsProvider.Where(f => f.Path.EndsWith(".xaml"))
                .Combine(context.AnalyzerConfigOptionsProvider).Combine(context.CompilationProvider);
            context.RegisterSourceOutput(files, (output, input) =>
            {
                var ((file, options), compilation) = input;
                XElement root = XElement.Parse(file.GetText().ToString());
                string fullName = (string)root.Attribute(X + "Class");
                if (fullName == null)
                    return;
                options.GlobalOptions.TryGetValue("build_property.ProjectDir", out string projectDir);
                string path = file.Path.Substring(projectDir.Length).Replace(Path.DirectorySeparatorChar, '/');
                var fields = root.Descendants().Where(e => e.Attribute(X + "Name") != null)
                    .Select(e => (Name: (string)e.Attribute(X + "Name"), Type: TypeOf(compilation, e.Name))).ToList();

                var code = new StringBuilder();
                int dot = fullName.LastIndexOf('.');
                code.AppendLine("namespace " + fullName.Substring(0, dot) + "\n{\n    partial class " + fullName.Substring(dot + 1) + "\n    {");
                foreach (var field in fields)
                    code.AppendLine("        internal " + field.Type + " " + field.Name + ";");
                // The emitted InitializeComponent carries no DebuggerNonUserCode attribute, unlike
                // the phone SDK's generated code, so the debugger steps into it.
                code.AppendLine("        private bool _contentLoaded;\n\n        public void InitializeComponent()\n        {");
                code.AppendLine("            if (_contentLoaded)\n                return;\n            _contentLoaded = true;");
                code.AppendLine("            global::System.Windows.Application.LoadComponent(this, new global::System.Uri(\"/"
                    + compilation.AssemblyName + ";component/" + path + "\", global::System.UriKind.Relative));");
                foreach (var field in fields)
                    code.AppendLine("            " + field.Name + " = (" + field.Type + ")FindName(\"" + field.Name + "\");");
                code.AppendLine("        }\n    }\n}");
                output.AddSource(fullName + ".g.cs", code.ToString());
            });
        }

        static string TypeOf(Compilation compilation, XName element)
        {
            string ns = element.NamespaceName;
            var spaces = ns.StartsWith("clr-namespace:") ? new[] { ns.Substring(14).Split(';')[0] } : DefaultNamespaces;
            return spaces.Select(space => compilation.GetTypeByMetadataName(space + "." + element.LocalName))
                .FirstOrDefault(type => type != null)?.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat) ?? "object";
        }
    }
}

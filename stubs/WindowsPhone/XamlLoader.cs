// Stand-in for the phone's XAML loader (Application.LoadComponent): builds a component's elements
// from the XAML that the app embeds. Layout, style and theme values are the renderer's and are skipped.
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace System.Windows
{
    static class XamlLoader
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        // The namespaces of the default xmlns, in the order they are looked in.
        static readonly string[] DefaultNamespaces = { "System.Windows", "System.Windows.Controls", "System.Windows.Controls.Primitives", "System.Windows.Media.Animation" };

        // The root element of the XAML at the path in the assembly, or null when there is none.
        internal static XElement Read(Assembly assembly, string path)
        {
            Stream stream = assembly.GetManifestResourceStream(path.TrimStart('/'));
            return stream == null ? null : XDocument.Load(stream).Root;
        }

        // The x:Class of the XAML at the path, or null when there is no XAML.
        internal static Type ClassOf(Assembly assembly, string path)
        {
            XElement root = Read(assembly, path);
            return root == null ? null : assembly.GetType((string)root.Attribute(X + "Class"));
        }

        internal static void Load(object component, Uri resourceLocator)
        {
            string uri = resourceLocator.OriginalString;
            string path = uri.Substring(uri.IndexOf(";component/") + ";component/".Length);
            Fill(component, Read(component.GetType().Assembly, path), component);
        }

        static Type Resolve(string xmlns, string name, object root)
        {
            // Default-xmlns elements are looked up only in this fixed list of namespaces.
            var spaces = xmlns.StartsWith("clr-namespace:") ? new[] { xmlns.Substring(14).Split(';')[0] } : DefaultNamespaces;
            return spaces.SelectMany(space => new[] { typeof(XamlLoader).Assembly, root.GetType().Assembly }
                .Select(assembly => assembly.GetType(space + "." + name))).FirstOrDefault(type => type != null);
        }

        static object Create(XElement element, object root)
        {
            Type type = Resolve(element.Name.NamespaceName, element.Name.LocalName, root)
                ?? throw new InvalidOperationException("Unknown XAML element " + element.Name);
            if (type.IsEnum)
                return Enum.Parse(type, element.Value.Trim());
            object created = Activator.CreateInstance(type);
            if (created is Storyboard storyboard)
                storyboard.Scope = (FrameworkElement)root;
            Fill(created, element, root);
            return created;
        }

        static void Fill(object target, XElement element, object root)
        {
            Type type = target.GetType();
            foreach (XAttribute attribute in element.Attributes())
            {
                string name = attribute.Name.LocalName;
                int dot = name.IndexOf('.');
                // Attribute values in braces are skipped whole, so markup extensions such as
                // {Binding} or {StaticResource} leave the property unset here, whereas the phone's
                // XAML parser evaluates them.
                if (attribute.IsNamespaceDeclaration || attribute.Value.StartsWith("{"))
                    continue;
                if (attribute.Name == X + "Name")
                {
                    ((FrameworkElement)root).Names[attribute.Value] = target;
                    if (target is FrameworkElement named)
                        named.Name = attribute.Value;
                }
                else if (attribute.Name.Namespace == X)
                    continue;
                else if (dot > 0)
                {
                    MethodInfo setter = Resolve(attribute.Name.NamespaceName, name.Substring(0, dot), root)?.GetMethod("Set" + name.Substring(dot + 1));
                    setter?.Invoke(null, new[] { target, Parse(attribute.Value, setter.GetParameters()[1].ParameterType) });
                }
                else if (type.GetEvent(name) is EventInfo handled)
                    handled.AddEventHandler(target, Delegate.CreateDelegate(handled.EventHandlerType, root, attribute.Value));
                else if (type.GetProperty(name) is PropertyInfo property && property.CanWrite)
                    property.SetValue(target, Parse(attribute.Value, property.PropertyType));
            }
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                int dot = name.IndexOf('.');
                if (dot < 0)
                    Add(target, type.GetCustomAttribute<ContentPropertyAttribute>().Name, child, root);
                else
                    foreach (XElement value in child.Elements())
                        Add(target, name.Substring(dot + 1), value, root);
            }
        }

        // Adds the element to the property's collection or dictionary, or sets the property to it.
        static void Add(object target, string propertyName, XElement element, object root)
        {
            PropertyInfo property = target.GetType().GetProperty(propertyName);
            if (property == null)
                return;
            object value = Create(element, root);
            object current = property.GetValue(target);
            if (current is IDictionary dictionary)
                dictionary[(string)(element.Attribute(X + "Key") ?? element.Attribute(X + "Name"))] = value;
            else if (current is IList list)
                list.Add(value);
            else
                property.SetValue(target, value);
        }

        static object Parse(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(TimeSpan))
                return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(Uri))
                return new Uri(text, UriKind.RelativeOrAbsolute);
            // Any type without a case above goes through Convert.ChangeType, so text for a
            // property such as a brush throws here, while the phone's XAML parser converts it with
            // the type's converter.
            return type == typeof(object) ? text : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}

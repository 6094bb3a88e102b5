// Stand-in for the Windows Phone runtime: builds a view from its XAML, as Application.LoadComponent does.
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Markup;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class Xaml
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// The views are embedded under their file names; null when no view is at the uri.
        /// </summary>
        internal static XElement Read(Assembly assembly, Uri uri)
        {
            string path = uri.OriginalString;
            // Only the text after the last slash is used, so the assembly and folders in the uri
            // are ignored. Silverlight resolves the whole component path.
            Stream stream = assembly.GetManifestResourceStream(path.Substring(path.LastIndexOf('/') + 1));
            if (stream == null)
                return null;
            using (stream)
            {
                return XElement.Load(stream);
            }
        }

        internal static object Create(XElement element, object component, object item)
        {
            // In this stub, the type is found by its bare name among this assembly's types,
            // whatever the element's XML namespace. Silverlight's parser resolves the namespace.
            Type type = typeof(Xaml).Assembly.GetTypes().Single(t => t.Name == element.Name.LocalName);
            object target = Activator.CreateInstance(type);
            Fill(target, element, component, item);
            return target;
        }

        /// <summary>
        /// Events go to the component's methods, and x:Name is registered with the component so
        /// that FindName finds it.
        /// </summary>
        internal static void Fill(object target, XElement element, object component, object item)
        {
            Type type = target.GetType();
            DataTemplate template = target as DataTemplate;
            if (template != null)
            {
                template.Content = element.Elements().Single();
                template.Component = component;
                return;
            }
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (attribute.Name == X + "Name")
                {
                    ((FrameworkElement)target).Name = attribute.Value;
                    ((FrameworkElement)component).Register(attribute.Value, target);
                }
                else if (attribute.Name.Namespace != X)
                {
                    EventInfo handler = type.GetEvent(attribute.Name.LocalName);
                    if (handler != null)
                        handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
                    else
                    {
                        PropertyInfo property = type.GetProperty(attribute.Name.LocalName);
                        property.SetValue(target, Convert(attribute.Value, property.PropertyType, item));
                    }
                }
            }
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                if (name.Contains('.'))
                {
                    PropertyInfo property = type.GetProperty(name.Substring(name.IndexOf('.') + 1));
                    foreach (XElement value in child.Elements())
                        Add(target, property, Create(value, component, item));
                }
                else
                {
                    string content = type.GetCustomAttribute<ContentPropertyAttribute>(true).Name;
                    Add(target, type.GetProperty(content), Create(child, component, item));
                }
            }
        }

        private static void Add(object target, PropertyInfo property, object value)
        {
            IList list = property.GetValue(target) as IList;
            if (list != null)
                list.Add(value);
            else
                property.SetValue(target, value);
        }

        private static object Convert(string value, Type type, object item)
        {
            // In this stub, a binding is read once from the template's item by a plain property
            // name. Silverlight binds to DataContext and follows later changes.
            if (value.StartsWith("{Binding "))
                return item.GetType().GetProperty(value.Substring(9).TrimEnd('}').Trim()).GetValue(item);
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
                return Enum.Parse(type, value);
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}

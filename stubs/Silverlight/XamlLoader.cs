// Stand-in for Silverlight's runtime (its XAML parser): reads a component's embedded XAML onto
// the component with System.Xml.Linq and reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    /// <summary>
    /// Elements of the default namespace are this runtime's types, clr-namespace elements the
    /// component assembly's. An attribute or property element that names no property here is
    /// layout that nothing reads, and is skipped.
    /// </summary>
    internal static class XamlLoader
    {
        private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string ClrNamespace = "clr-namespace:";

        /// <summary>
        /// Opens the resource that a pack URI "/Assembly;component/path" names.
        /// </summary>
        internal static Stream OpenResource(Uri uri)
        {
            string[] parts = uri.OriginalString.TrimStart('/').Split(new[] { ";component/" }, 2, StringSplitOptions.None);
            Stream stream = parts.Length == 2 ? Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]) : null;
            if (stream == null)
            {
                throw new IOException("The resource " + uri + " does not exist.");
            }
            return stream;
        }

        internal static void Load(object component, Uri resourceLocator)
        {
            using (Stream stream = OpenResource(resourceLocator))
            {
                Fill(component, XElement.Load(stream), component.GetType().Assembly, new Dictionary<string, object>());
            }
        }

        private static void Fill(object target, XElement element, Assembly assembly, Dictionary<string, object> names)
        {
            DependencyObject dependencyObject = target as DependencyObject;
            if (dependencyObject != null)
            {
                dependencyObject.NameScope = names;
            }
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string[] parts = attribute.Name.LocalName.Split('.');
                PropertyInfo property = target.GetType().GetProperty(parts[0]);
                // Owner.Property: an attached property
                FieldInfo field = parts.Length == 2 ? FindRuntimeType(parts[0])?.GetField(parts[1] + "Property") : null;
                if (attribute.Name == XName.Get("Name", XamlNamespace))
                {
                    names[attribute.Value] = target;
                    (target as FrameworkElement)?.Name = attribute.Value;
                }
                else if (field != null)
                {
                    DependencyProperty dp = (DependencyProperty)field.GetValue(null);
                    dependencyObject.SetValue(dp, Convert(attribute.Value, dp.PropertyType));
                }
                else if (property != null && attribute.Value == "{Binding}")
                {
                    ((FrameworkElement)target).Bindings.Add(property);
                }
                else if (property != null)
                {
                    property.SetValue(target, Convert(attribute.Value, property.PropertyType));
                }
            }
            foreach (XElement child in element.Elements())
            {
                // Type.Property: a property element; else a panel's or storyboard's child, or a
                // control's content
                string[] parts = child.Name.LocalName.Split('.');
                PropertyInfo property = parts.Length == 2
                    ? target.GetType().GetProperty(parts[1])
                    : target.GetType().GetProperty("Children") ?? target.GetType().GetProperty("Content");
                if (property == null)
                {
                    continue;
                }
                foreach (XElement valueElement in parts.Length == 2 ? child.Elements() : new[] { child })
                {
                    object value = Create(valueElement, assembly, names);
                    IList list = property.GetValue(target) as IList;
                    if (list != null)
                    {
                        list.Add(value);
                    }
                    else
                    {
                        property.SetValue(target, value);
                    }
                }
            }
        }

        private static object Create(XElement element, Assembly assembly, Dictionary<string, object> names)
        {
            string ns = element.Name.NamespaceName;
            // A clr-namespace with an ";assembly=" part, which Silverlight resolves, gives a type
            // name that is not found here, so the element throws below.
            Type type = ns.StartsWith(ClrNamespace)
                ? assembly.GetType(ns.Substring(ClrNamespace.Length) + "." + element.Name.LocalName)
                : FindRuntimeType(element.Name.LocalName);
            if (type == null)
            {
                throw new InvalidOperationException("The XAML element " + element.Name + " has no type.");
            }
            object value = Activator.CreateInstance(type);
            Fill(value, element, assembly, names);
            return value;
        }

        private static Type FindRuntimeType(string name)
        {
            // Matches by short name alone across the stub's exported types, whatever XAML
            // namespace the element has, unlike Silverlight, which resolves the type through the
            // element's namespace.
            return typeof(XamlLoader).Assembly.GetExportedTypes().FirstOrDefault(t => t.Name == name);
        }

        private static object Convert(string text, Type type)
        {
            // Only text that Convert.ChangeType can parse is read, so a value such as a brush
            // name, which Silverlight's type converters turn into a brush, throws here instead.
            return type == typeof(object) ? text : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}

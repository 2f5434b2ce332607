using System;

namespace IXRANEX.GUI
{
    /// <summary>
    /// Marks a view transform that plugins offer, with its title.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ViewTransformAttribute : Attribute
    {
        public ViewTransformAttribute(string title)
        {
            Title = title;
        }

        public string Title { get; private set; }

        /// <summary>
        /// The attribute on <paramref name="type"/>, or null.
        /// </summary>
        public static ViewTransformAttribute GetFromType(Type type)
        {
            return type == null ? null : (ViewTransformAttribute)GetCustomAttribute(type, typeof(ViewTransformAttribute));
        }
    }
}

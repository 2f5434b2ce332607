using System;
using System.Xml.Serialization;
using IXRANEX.Image.ViewTransforms;

namespace IXRANEX.GUI
{
    /// <summary>
    /// A view transform as a setting: saved by its title; after loading, Type is null until the
    /// option is rebuilt from the title.
    /// </summary>
    public class ViewTransformOption
    {
        public string Title { get; set; }

        [XmlIgnore]
        public Type Type { get; set; }

        public static ViewTransformOption From<T>() where T : IViewTransform
        {
            return From(typeof(T));
        }

        /// <summary>
        /// The option of a view transform type, titled with the view's own Title; null for null.
        /// </summary>
        public static ViewTransformOption From(Type type)
        {
            if (type == null)
                return null;
            var view = (IViewTransform)Activator.CreateInstance(type);
            return new ViewTransformOption { Title = view.Title, Type = type };
        }
    }
}

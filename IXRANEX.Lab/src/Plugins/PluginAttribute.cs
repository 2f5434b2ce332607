using System;

namespace IXRANEX.Plugins
{
    /// <summary>
    /// Marks a class that PluginLoader finds, with what the user is shown of it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginAttribute : Attribute
    {
        public PluginAttribute(string title, string description, string category)
        {
            Title = title;
            Description = description;
            Category = category;
        }

        public string Title { get; private set; }

        public string Description { get; private set; }

        public string Category { get; private set; }
    }
}

/*
 * Class-only attribute that marks an application plugin and passes its title, description and
 * category unchanged to PluginAttribute.
 */
using System;
using IXRANEX.Plugins;

namespace IXRANEX.Lab
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ApplicationPluginAttribute : PluginAttribute
    {
        public ApplicationPluginAttribute(string title, string description, string category) : base(title, description, category) { }
    }
}

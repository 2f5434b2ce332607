/*
 * Base contract for all transforms: a display title and an applicability check.
 */
using System.ComponentModel.DataAnnotations;
using IXRANEX.Image.ColorConversion;

namespace IXRANEX.Image.ViewTransforms
{
    public interface IViewTransform
    {
        string Title { get; }
        bool IsValidFor(VMImage image);
    }
}

/*
 * Lists how a mono-band view picks its display range; the Display names are the texts shown to
 * users.
 */
using System.Drawing;
using IXRANEX.Image.ColorConversion;
using IXRANEX.Image.ExtraData;
using IXRANEX.Image.IO;
using IXRANEX.Image.NaturalColorConversion;
using IXRANEX.Image.Utils;
using IXRANEX.Image.IppNew;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;

namespace IXRANEX.Image.ViewTransforms
{
    public enum ScaleViewTransformMethod
    {
        /// <summary>
        /// Value 0, so new settings start with this method.
        /// </summary>
        [Display(Name = "Between min and max")]
        FullDynamicRange,

        [Display(Name = "Fixed value range")]
        FixedDynamicRange,

        [Display(Name = "Fixed percentage value range")]
        RobustDynamicRange,

        [Display(Name = "Mean +- X * Std")]
        SigmaX
    }
}

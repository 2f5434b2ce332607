/*
 * Holds the scaling choices read by AbstractMonoBandViewTransform.MapAndScaleImage.
 */
using IXRANEX.Image.ExtraData;
using IXRANEX.Image.ViewTransforms.MonoBand;
namespace IXRANEX.Image.ViewTransforms
{
    public class MonoBandViewTransformSettings
    {
        /// <summary>
        /// Defaults to FullDynamicRange, the enum's first member, since nothing sets it.
        /// </summary>
        public ScaleViewTransformMethod ScaleViewTransformMethod { get; set; }

        /// <summary>
        /// View transform scale min
        /// </summary>
        public float ScaleMin { get; set; }

        /// <summary>
        /// View transform scale max
        /// </summary>
        public float ScaleMax { get; set; } = 100;

        /// <summary>
        /// Fractions for RobustDynamicRange: min is passed as the lower quantile and max as 1 minus
        /// the upper one.
        /// </summary>
        public float ScaleRobustMin { get; set; } = 0.02f;
        public float ScaleRobustMax { get; set; } = 0.98f;

        public int ScaleSigmaXValue { get; set; } = 3;

        public bool ScaleUsingForegroundOnly { get; set; } = true;
    }
}

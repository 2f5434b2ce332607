/*
 * Builds small images with known pixel values and checks the bitmaps that each view transform
 * makes of them, covering grey and colour maps, the scaling methods, RGB and pseudo RGB, natural
 * colour, custom palettes, masks and freehand layers. MakeImage fills every band from a function
 * of x, y and band, and the expected colours are worked out from those values. Pixel and Rgb build
 * colours the same way, so that bitmap colours compare by their RGB values alone. The file also
 * checks the listing of suitable views, the reading of a view from an image's extra data,
 * histogram quantiles, and the errors raised for images that do not fit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using IXRANEX.FreehandLayer;
using IXRANEX.Image;
using IXRANEX.Image.ColorConversion;
using IXRANEX.Image.NaturalColorConversion;
using IXRANEX.Image.Utils;
using IXRANEX.Image.ViewTransforms;
using IXRANEX.Image.ViewTransforms.MonoBand;
using IXRANEX.Image.ViewTransforms.MultiBand;
using Xunit;

namespace IXRANEX.Tests
{
    public class ImageViewTransformsTests
    {
        /// <summary>
        /// An image whose band b holds value(x, y, b).
        /// </summary>
        internal static VMImage MakeImage(int width, int height, ImageDataFormat format, int bands, Func<int, int, int, double> value)
        {
            // The header is created first and the pixel data allocated after it, and only then is
            // any pixel written. The band loop is outermost, so the function is called once per
            // pixel of each band.
            var image = VMImage.CreateHeader(width, height, format, bands);
            image.AllocateImageData(true);
            for (int b = 0; b < bands; b++)
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                        image.SetPixel(x, y, b, value(x, y, b));
            return image;
        }

        private static Color Pixel(Bitmap bitmap, int x, int y)
        {
            // The colour is rebuilt from R, G and B alone, which drops the alpha and removes the
            // named-colour state that Color.Equals also compares. Without this, Color.Blue would
            // not equal an opaque colour built from 0, 0, 255.
            var c = bitmap.GetPixel(x, y);
            return Color.FromArgb(c.R, c.G, c.B);
        }

        private static Color Rgb(int r, int g, int b)
        {
            return Color.FromArgb(r, g, b);
        }

        [Fact]
        public void GetViewTransformsListsTheViewsThatSuitTheImage()
        {
            // A single float band gets only the six mono views, in this order.
            var mono = MakeImage(2, 2, ImageDataFormat.Float1x32f, 1, (x, y, b) => x);
            Assert.Equal(new[] { "Grayscale", "Inverse Grayscale", "Cold", "Hot", "Jet", "Inverse Jet" },
                ViewTransforms.GetViewTransforms(mono).Select(v => v.Title));

            // Three bands without wavelengths offer the pseudo RGB and RGB views first, followed
            // by the mono views. Only the first five titles are checked.
            var three = MakeImage(2, 2, ImageDataFormat.Byte1x8u, 3, (x, y, b) => x);
            Assert.Equal(new[] { "Pseudo RGB", "RGB (Common scaling)", "RGB (No scaling)", "RGB (Individual scaling)", "Grayscale" },
                ViewTransforms.GetViewTransforms(three).Select(v => v.Title).Take(5));

            // Wavelengths from 450 to 650 nm make sRGB the first view. A custom palette entry
            // together with a title adds a last view named by that title.
            three.BandWavelengths[0] = 450;
            three.BandWavelengths[1] = 550;
            three.BandWavelengths[2] = 650;
            three.ExtraData[ImageViewMode.CustomPaletteName] = "1=#FF0000";
            three.ExtraData[ImageViewMode.TitleName] = "Classes";
            var views = ViewTransforms.GetViewTransforms(three);
            Assert.Equal("sRGB", views.First().Title);
            Assert.Equal("Classes", views.Last().Title);
        }

        [Fact]
        public void GetViewTransformBuildsEachType()
        {
            // Every ViewTransformType value must build a transform. RGBFullScale is checked to
            // give the common-scaling class.
            foreach (ViewTransformType type in Enum.GetValues(typeof(ViewTransformType)))
            {
                Assert.NotNull(ViewTransforms.GetViewTransform(type));
            }
            Assert.IsType<RGBCommonScaleViewTransform>(ViewTransforms.GetViewTransform(ViewTransformType.RGBFullScale));
            Assert.Equal("Custom Palette", ViewTransforms.GetViewTransform(ViewTransformType.CustomPalette).Title);
        }

        [Theory]
        [InlineData(ImageDataFormat.Float1x32f)]
        [InlineData(ImageDataFormat.Byte1x8u)]
        [InlineData(ImageDataFormat.Int1x16s)]
        public void ColourMapsScaleEachFormat(ImageDataFormat format)
        {
            // Values 0, 100, 200 in a row; the full range maps them to black, mid grey and white.
            var image = MakeImage(3, 1, format, 1, (x, y, b) => 100 * x);
            // Full dynamic range maps 0 to black and 200 to white. 100 lies half way, at 127.5,
            // which the test expects as 128.
            var settings = new MonoBandViewTransformSettings { ScaleViewTransformMethod = ScaleViewTransformMethod.FullDynamicRange };
            var bitmap = new GrayScaleViewTransform().GetBitmap(image, 0, settings);
            Assert.Equal(Rgb(0, 0, 0), Pixel(bitmap, 0, 0));
            Assert.Equal(Rgb(128, 128, 128), Pixel(bitmap, 1, 0));
            Assert.Equal(Rgb(255, 255, 255), Pixel(bitmap, 2, 0));

            // Every scaling method paired with every mono view that suits the image must still
            // give a bitmap three pixels wide.
            foreach (ScaleViewTransformMethod method in Enum.GetValues(typeof(ScaleViewTransformMethod)))
            {
                settings.ScaleViewTransformMethod = method;
                foreach (var view in ViewTransforms.GetViewTransforms(image).OfType<IMonoBandViewTransform>())
                {
                    Assert.Equal(3, view.GetBitmap(image, 0, settings).Width);
                }
            }
        }

        [Fact]
        public void ScalingMethodsGiveTheirRanges()
        {
            // 0..100 in a 101 pixel row; the foreground holds the pixels 50..60.
            var image = MakeImage(101, 1, ImageDataFormat.Float1x32f, 1, (x, y, b) => x);
            var view = new GrayScaleViewTransform();

            // With a fixed range of 25 to 75, the value 50 lies half way and shows as 128. Values
            // at or below 25 show black, as 10 does, and 75 shows white.
            var settings = new MonoBandViewTransformSettings { ScaleViewTransformMethod = ScaleViewTransformMethod.FixedDynamicRange, ScaleMin = 25, ScaleMax = 75 };
            var bitmap = view.GetBitmap(image, 0, settings);
            Assert.Equal(0, bitmap.GetPixel(25, 0).R);
            Assert.Equal(0, bitmap.GetPixel(10, 0).R);
            Assert.Equal(255, bitmap.GetPixel(75, 0).R);
            Assert.Equal(128, bitmap.GetPixel(50, 0).R);

            // The robust range cuts the lowest and highest tenth, so 11 and 89 come out near black
            // and near white. Small ranges are allowed because the cuts come from a histogram.
            settings = new MonoBandViewTransformSettings { ScaleViewTransformMethod = ScaleViewTransformMethod.RobustDynamicRange, ScaleRobustMin = 0.1f, ScaleRobustMax = 0.9f };
            bitmap = view.GetBitmap(image, 0, settings);
            Assert.InRange(bitmap.GetPixel(11, 0).R, 0, 4);
            Assert.InRange(bitmap.GetPixel(89, 0).R, 251, 255);

            settings = new MonoBandViewTransformSettings { ScaleViewTransformMethod = ScaleViewTransformMethod.SigmaX, ScaleSigmaXValue = 1 };
            bitmap = view.GetBitmap(image, 0, settings);
            // For 0..100 the mean is 50 and the population variance is 85850 / 101 = 850, so std
            // is about 29.15. One sigma then runs from 20.85 to 79.15, and pixels 20 and 80 lie
            // just outside that range, at black and white.
            double std = Math.Sqrt(Enumerable.Range(0, 101).Select(v => (v - 50.0) * (v - 50.0)).Average());
            Assert.Equal(0, bitmap.GetPixel((int)Math.Floor(50 - std), 0).R);
            Assert.Equal(255, bitmap.GetPixel((int)Math.Ceiling(50 + std), 0).R);

            // Once a foreground layer covers pixels 50 to 60, the full range is taken from those
            // pixels alone, with no flag set, so 50 shows black and 60 white.
            image.ImageLayers.Add(new ImageLayer(ImageLayerReservedType.Foreground, 101, 1, Enumerable.Range(50, 11).Select(x => new Point(x, 0)).ToArray()));
            settings = new MonoBandViewTransformSettings { ScaleViewTransformMethod = ScaleViewTransformMethod.FullDynamicRange };
            bitmap = view.GetBitmap(image, 0, settings);
            Assert.Equal(0, bitmap.GetPixel(50, 0).R);
            Assert.Equal(255, bitmap.GetPixel(60, 0).R);
            // Turning off foreground-only scaling restores the whole 0..100 range, so 50 shows mid
            // grey again.
            settings.ScaleUsingForegroundOnly = false;
            Assert.Equal(128, view.GetBitmap(image, 0, settings).GetPixel(50, 0).R);
        }

        [Fact]
        public void ColourMapsRunBetweenTheirEnds()
        {
            var image = MakeImage(2, 1, ImageDataFormat.Float1x32f, 1, (x, y, b) => x);
            var settings = new MonoBandViewTransformSettings { ScaleViewTransformMethod = ScaleViewTransformMethod.FullDynamicRange };
            // The two pixels hold the minimum and the maximum, so each map is checked at its two
            // ends. Jet runs from dark blue to dark red, and Inverse Jet the other way.
            var ends = new Dictionary<IMonoBandViewTransform, Color[]>
            {
                { new InverseGrayscaleViewTransform(), new[] { Rgb(255, 255, 255), Rgb(0, 0, 0) } },
                { new HotViewTransform(), new[] { Rgb(0, 0, 0), Rgb(255, 255, 255) } },
                { new ColdViewTransform(), new[] { Rgb(0, 0, 0), Rgb(255, 255, 255) } },
                { new JetViewTransform(), new[] { Rgb(0, 0, 128), Rgb(128, 0, 0) } },
                { new InverseJetViewTransform(), new[] { Rgb(128, 0, 0), Rgb(0, 0, 128) } },
            };
            foreach (var pair in ends)
            {
                var bitmap = pair.Key.GetBitmap(image, 0, settings);
                Assert.Equal(pair.Value[0], Pixel(bitmap, 0, 0));
                Assert.Equal(pair.Value[1], Pixel(bitmap, 1, 0));
            }
        }

        [Fact]
        public void WithoutSettingsBytesAreCopiedAndInt16IsScaled()
        {
            var bytes = MakeImage(2, 1, ImageDataFormat.Byte1x8u, 2, (x, y, b) => 40 + x);
            // With null settings, byte values are copied straight to grey. Band 1 at x = 1 holds
            // 41, and it shows as grey 41 even under the Hot map.
            Assert.Equal(Rgb(41, 41, 41), Pixel(new HotViewTransform().GetBitmap(bytes, 1, null), 1, 0));

            var shorts = MakeImage(3, 1, ImageDataFormat.Int1x16s, 1, (x, y, b) => new[] { short.MinValue, 0, short.MaxValue }[x]);
            // With null settings, Int16 data is stretched over the whole short range, so the
            // minimum, 0 and the maximum give black, 128 and white. The Jet colours are not
            // applied here either.
            var bitmap = new JetViewTransform().GetBitmap(shorts, 0, null);
            Assert.Equal(Rgb(0, 0, 0), Pixel(bitmap, 0, 0));
            Assert.Equal(Rgb(128, 128, 128), Pixel(bitmap, 1, 0));
            Assert.Equal(Rgb(255, 255, 255), Pixel(bitmap, 2, 0));

            var floats = MakeImage(1, 1, ImageDataFormat.Float1x32f, 1, (x, y, b) => 1);
            // Float data with null settings has no default mapping and throws.
            Assert.Throws<NotImplementedException>(() => new HotViewTransform().GetBitmap(floats, 0, null));
        }

        [Fact]
        public void RgbViewsScaleTheirBands()
        {
            // Band b holds 10 * (b + 1) * (x + 1): 10, 20 in band 0, 20, 40 in band 1, 30, 60 in band 2.
            Func<int, int, int, double> value = (x, y, b) => 10 * (b + 1) * (x + 1);
            foreach (var format in new[] { ImageDataFormat.Float1x32f, ImageDataFormat.Byte1x8u })
            {
                var image = MakeImage(2, 1, format, 3, value);
                var common = new RGBCommonScaleViewTransform().GetBitmap(image);
                // Common scaling uses one range over all bands, 10 to 60, so 20 maps to (20 − 10)
                // / 50 × 255 = 51. The first pixel, holding 10, 20 and 30, becomes 0, 51 and 102.
                Assert.Equal(Rgb(0, 51, 102), Pixel(common, 0, 0));
                Assert.Equal(Rgb(51, 153, 255), Pixel(common, 1, 0));

                // Individual scaling stretches each band over its own minimum and maximum, so in
                // every band the first pixel is black and the second white.
                var individual = new RGBIndividualScaleViewTransform().GetBitmap(image);
                Assert.Equal(Rgb(0, 0, 0), Pixel(individual, 0, 0));
                Assert.Equal(Rgb(255, 255, 255), Pixel(individual, 1, 0));

                // The values read as offsets 0, 0 and 10 followed by gains 1, 2 and 10, each
                // applied as (value − offset) × gain. Band 2's value 30 therefore gives (30 − 10)
                // × 10 = 200.
                image.ExtraData[IXRANEX.Image.ExtraData.ExtraDataExtensions.RgbFixedScalingName] = "0;0;10;1;2;10";
                var fixedScale = new RGBNoScaleViewTransform().GetBitmap(image);
                Assert.Equal(Rgb(10, 40, 200), Pixel(fixedScale, 0, 0));
                // Saturation: 40 * 2 = 80 fits, (60 - 10) * 10 = 500 is cut to 255.
                Assert.Equal(Rgb(20, 80, 255), Pixel(fixedScale, 1, 0));
            }
            // Without scaling, values are clamped to the byte range: −5 shows as 0 and 295 as 255.
            var noScale = MakeImage(2, 1, ImageDataFormat.Float1x32f, 3, (x, y, b) => -5 + 300 * x);
            Assert.Equal(Rgb(0, 0, 0), Pixel(new RGBNoScaleViewTransform().GetBitmap(noScale), 0, 0));
            Assert.Equal(Rgb(255, 255, 255), Pixel(new RGBNoScaleViewTransform().GetBitmap(noScale), 1, 0));

            var two = MakeImage(2, 1, ImageDataFormat.Float1x32f, 2, value);
            // RGB views need three bands, so a two-band image is refused.
            Assert.Throws<ArgumentException>(() => new RGBCommonScaleViewTransform().GetBitmap(two));
        }

        [Fact]
        public void PseudoRgbStretchesFirstMiddleAndLastBand()
        {
            // Five bands: band 0 holds 0 at both pixels, band 2 holds 7 then 6, and band 4 holds 0
            // then 4. Each of the three bands is stretched on its own.
            var image = MakeImage(2, 1, ImageDataFormat.Float1x32f, 5, (x, y, b) => b == 2 ? 7 - x : b * x);
            var bitmap = new PseudoRGBViewTransform().GetBitmap(image);
            // Band 0 is flat (red 0), band 2 falls from 7 to 6 (green 255 to 0), band 4 rises.
            Assert.Equal(Rgb(0, 255, 0), Pixel(bitmap, 0, 0));
            Assert.Equal(Rgb(0, 0, 255), Pixel(bitmap, 1, 0));
        }

        [Fact]
        public void NaturalColourShowsWhiteGreyAndHues()
        {
            // 31 bands from 400 to 700 nm: pixel 0 reflects all (white), 1 half (grey), 2 only
            // above 600 nm (red), 3 only 500 to 560 nm (green).
            var image = MakeImage(4, 1, ImageDataFormat.Float1x32f, 31, (x, y, b) =>
            {
                double lambda = 400 + 10 * b;
                // Each pixel's spectrum is set per band: 1 everywhere, 0.5 everywhere, 1 only from
                // 600 nm up, or 1 only from 500 to 560 nm.
                return x == 0 ? 1 : x == 1 ? 0.5 : x == 2 ? (lambda >= 600 ? 1 : 0) : (lambda >= 500 && lambda <= 560 ? 1 : 0);
            });
            // The band wavelengths have to be set, because the natural colour view decides from
            // them whether it suits the image.
            for (int b = 0; b < 31; b++)
                image.BandWavelengths[b] = 400 + 10 * b;

            var view = new SRGBViewTransform();
            {
                Assert.True(view.IsValidFor(image));
                var bitmap = view.GetBitmap(image, SpectraNames.sRGB);
                Assert.Equal(Rgb(255, 255, 255), Pixel(bitmap, 0, 0));
                // A flat reflectance of 0.5 shows as 188 rather than 128, which matches sRGB gamma
                // encoding of a linear 0.5 (about 187.5).
                Assert.Equal(Rgb(188, 188, 188), Pixel(bitmap, 1, 0));
                var red = Pixel(bitmap, 2, 0);
                Assert.True(red.R > 200 && red.G < red.R / 2 && red.B < 60, red.ToString());
                var green = Pixel(bitmap, 3, 0);
                Assert.True(green.G > green.R + 50 && green.G > green.B + 50, green.ToString());
                // The overload without an illuminant gives the same red as the one called with
                // sRGB.
                Assert.Equal(red, Pixel(new SRGBViewTransform().GetBitmap(image), 2, 0));
                // After the bitmap is built, the white pixel's value is reported as text: "255 255
                // 255".
                Assert.Equal("255 255 255", view.GetPixelValue(0, 0));

                // Under illuminant A the white reflector still shows white, but the red pixel's
                // colour changes.
                var underA = view.GetBitmap(image, SpectraNames.A);
                Assert.Equal(Rgb(255, 255, 255), Pixel(underA, 0, 0));
                Assert.NotEqual(red, Pixel(underA, 2, 0));
                view.Dispose();
            }

            // When the image names illuminant E in its own spectra names, a full reflector still
            // shows white.
            image.ImageSpectraNames = new ImageSpectraNames(SpectraNames.E);
            Assert.Equal(Rgb(255, 255, 255), Pixel(new SRGBViewTransform().GetBitmap(image), 0, 0));

            var narrow = MakeImage(1, 1, ImageDataFormat.Float1x32f, 3, (x, y, b) => 1);
            narrow.BandWavelengths[0] = 500;
            narrow.BandWavelengths[1] = 550;
            narrow.BandWavelengths[2] = 600;
            // Bands from 500 to 600 nm do not cover enough of the visible range, so the view is
            // refused.
            Assert.False(new SRGBViewTransform().IsValidFor(narrow));
        }

        [Fact]
        public void CustomPaletteColoursLabelsAndMissingOnesBlack()
        {
            var labels = MakeImage(4, 1, ImageDataFormat.Byte1x8u, 1, (x, y, b) => x);
            // Named colours are used here, which is why the colours are compared through Pixel and
            // Rgb and not as the named values. Labels 1 and 3 have no entry and show black.
            var palette = new Dictionary<int, Color> { { 0, Color.Blue }, { 2, Color.Lime } };
            var bitmap = new CustomPaletteViewTransform().GetBitmap(labels, palette);
            Assert.Equal(Rgb(0, 0, 255), Pixel(bitmap, 0, 0));
            Assert.Equal(Rgb(0, 0, 0), Pixel(bitmap, 1, 0));
            Assert.Equal(Rgb(0, 255, 0), Pixel(bitmap, 2, 0));
            Assert.Equal(Rgb(0, 0, 0), Pixel(bitmap, 3, 0));
        }

        [Fact]
        public void EmbeddedViewTransformIsReadFromExtraData()
        {
            var image = MakeImage(1, 1, ImageDataFormat.Byte1x8u, 1, (x, y, b) => 0);
            image.ExtraData[ImageViewMode.ViewTransformName] = "Jet";
            // Only the min value is set, so max and title come back null. Each palette entry is
            // read as label=#RRGGBB.
            image.ExtraData[ImageViewMode.CustomCharIndexName] = "4";
            image.ExtraData[ImageViewMode.RgbCharMinName] = "0.5";
            image.ExtraData[ImageViewMode.CustomPaletteName] = "1=#FF0000;3=#0000FF";
            ViewTransformType? type;
            int? index;
            float? min, max;
            Dictionary<int, Color> palette;
            string title;
            ImageViewMode.GetEmbededViewTransform(image, out type, out index, out min, out max, out palette, out title);
            Assert.Equal(ViewTransformType.Jet, type);
            Assert.Equal(4, index);
            Assert.Equal(0.5f, min);
            Assert.Null(max);
            Assert.Null(title);
            // Named and built colours differ under Equals, so the palette colours are compared
            // with ToArgb.
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), palette[1].ToArgb());
            Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), palette[3].ToArgb());

            // A null image yields no view type and no palette.
            ImageViewMode.GetEmbededViewTransform(null, out type, out index, out min, out max, out palette, out title);
            Assert.Null(type);
            Assert.Null(palette);
        }

        [Fact]
        public void MaskViewDrawsTheLayerPlainAndInverse()
        {
            // The point (12, 1) lies outside the 10 × 2 layer. The test checks only the points
            // inside it.
            var layer = new ImageLayer(ImageLayerReservedType.Foreground, 10, 2, new[] { new Point(1, 0), new Point(9, 1), new Point(12, 1) });
            var view = new MaskViewTransform();
            var plain = view.GetBitmap(layer, false);
            Assert.Equal(Rgb(255, 255, 255), Pixel(plain, 1, 0));
            Assert.Equal(Rgb(255, 255, 255), Pixel(plain, 9, 1));
            Assert.Equal(Rgb(0, 0, 0), Pixel(plain, 0, 0));
            // Inverse drawing swaps the two colours, so set points become black and the rest
            // white.
            var inverse = view.GetBitmap(layer, true);
            Assert.Equal(Rgb(0, 0, 0), Pixel(inverse, 1, 0));
            Assert.Equal(Rgb(255, 255, 255), Pixel(inverse, 0, 0));

            var image = MakeImage(10, 2, ImageDataFormat.Byte1x8u, 1, (x, y, b) => 0);
            // The mask view suits an image only once the image carries a layer. The layer's own
            // image holds 255 at its set points and 0 elsewhere.
            Assert.False(view.IsValidFor(image));
            image.ImageLayers.Add(layer);
            Assert.True(view.IsValidFor(image));
            Assert.Equal(255, layer.Image.GetPixel(9, 1, 0));
            Assert.Equal(0, layer.Image.GetPixel(8, 1, 0));
        }

        [Fact]
        public void FreehandLayerIsTintedWithTheColour()
        {
            var source = new Bitmap(4, 1, PixelFormat.Format1bppIndexed);
            var data = source.LockBits(new Rectangle(0, 0, 4, 1), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
            // In a 1 bpp bitmap the first pixel is the byte's highest bit, so 0x40 sets only pixel
            // 1 of the row.
            System.Runtime.InteropServices.Marshal.WriteByte(data.Scan0, 0x40);
            source.UnlockBits(data);
            byte[] encoded;
            using (var stream = new MemoryStream())
            {
                source.Save(stream, ImageFormat.Png);
                encoded = stream.ToArray();
            }

            var bitmap = new FreehandLayerViewTransform().GetBitmap(new FreehandLayerIOContainer { pixels = encoded }, Color.Red);
            // Set pixels take the given colour at half opacity (alpha 128), and unset pixels are
            // fully transparent.
            Assert.Equal(Color.FromArgb(128, 255, 0, 0), bitmap.GetPixel(1, 0));
            Assert.Equal(0, bitmap.GetPixel(0, 0).A);
        }

        [Fact]
        public void HistogramQuantilesCutTheGivenFractions()
        {
            var image = MakeImage(100, 1, ImageDataFormat.Float1x32f, 1, (x, y, b) => x);
            // The values 0..99 are counted into 100 bins, so a tenth of the data fixes the
            // quantiles at 9.9 and 89.1. A fraction of 0 gives the minimum.
            var histogram = new Histogram(image, 0, 100, true);
            // Ten of the values 0..99 lie below 9.9, and ten above 89.1.
            Assert.Equal(9.9, histogram.LowerQuantile(0.1f), 3);
            Assert.Equal(89.1, histogram.UpperQuantile(0.1f), 3);
            Assert.Equal(0, histogram.LowerQuantile(0f), 0);

            var mask = MakeImage(100, 1, ImageDataFormat.Byte1x8u, 1, (x, y, b) => x >= 50 ? 1 : 0);
            // Only pixels where the mask is non-zero, x from 50 up, are counted. With just ten
            // bins the median is coarse, so a range is accepted, and even the 1% quantile stays at
            // 50 or above.
            var masked = new Histogram(image, 0, 10, mask, false);
            Assert.InRange(masked.LowerQuantile(0.5f), 54, 75);
            Assert.True(masked.LowerQuantile(0.01f) >= 50);

            // When all values are equal, every quantile is that value.
            var flat = new Histogram(MakeImage(3, 1, ImageDataFormat.Float1x32f, 1, (x, y, b) => 7), 0, 16, true);
            Assert.Equal(7, flat.LowerQuantile(0.5f));
        }

        [Fact]
        public void ImageOperationsRefuseImagesThatDontFit()
        {
            var a = MakeImage(2, 2, ImageDataFormat.Float1x32f, 1, (x, y, b) => 1);
            var b2 = MakeImage(3, 2, ImageDataFormat.Byte1x8u, 1, (x, y, b) => 1);
            // A 2 × 2 float source does not fit a 3 × 2 byte target, and a float image is not
            // accepted where Int16ToByteScale is called. Both calls throw IppException.
            Assert.Throws<IXRANEX.IPP.IppException>(() => IXRANEX.Image.IppNew.IppData.FloatToByte(a, 0, b2, 0));
            Assert.Throws<IXRANEX.IPP.IppException>(() => IXRANEX.Image.IppNew.IppData.Int16ToByteScale(a, a));
            // Once the pixel data has been freed, reading a pixel throws as well.
            a.Free();
            Assert.Throws<IXRANEX.IPP.IppException>(() => a.GetPixel(0, 0, 0));
        }
    }
}

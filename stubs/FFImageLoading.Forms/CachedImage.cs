// Stand-in for FFImageLoading.Forms: CachedImage is a Xamarin.Forms Image that keeps its cache, fade and
// transformation settings; the transformations (FFImageLoading.Transformations) keep their parameters.
// Images are neither downloaded, cached nor drawn here.
using System;
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Work
{
    /// <summary>
    /// This interface is empty in this stub. The library's version also declares a Key and a
    /// Transform method, so no transformation listed on a CachedImage changes any image here.
    /// </summary>
    public interface ITransformation
    {
    }
}

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public static readonly BindableProperty CacheDurationProperty =
            BindableProperty.Create(nameof(CacheDuration), typeof(TimeSpan?), typeof(CachedImage));

        public static readonly BindableProperty FadeAnimationEnabledProperty =
            BindableProperty.Create(nameof(FadeAnimationEnabled), typeof(bool), typeof(CachedImage), true);

        public static readonly BindableProperty TransformationsProperty =
            BindableProperty.Create(nameof(Transformations), typeof(List<ITransformation>), typeof(CachedImage),
                defaultValueCreator: b => new List<ITransformation>());

        public TimeSpan? CacheDuration
        {
            get => (TimeSpan?)GetValue(CacheDurationProperty);
            set => SetValue(CacheDurationProperty, value);
        }

        public bool FadeAnimationEnabled
        {
            get => (bool)GetValue(FadeAnimationEnabledProperty);
            set => SetValue(FadeAnimationEnabledProperty, value);
        }

        public List<ITransformation> Transformations
        {
            get => (List<ITransformation>)GetValue(TransformationsProperty);
            set => SetValue(TransformationsProperty, value);
        }
    }

    // Declared here because CustomerDetailPage.xaml names it under FFImageLoading.Forms.
    public class TintTransformation : ITransformation
    {
        public string HexColor { get; set; }
        public bool EnableSolidColor { get; set; }
    }
}

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
    }

    public class RoundedTransformation : ITransformation
    {
        public RoundedTransformation(double radius, double cropWidthRatio, double cropHeightRatio, double borderSize, string borderHexColor)
        {
            Radius = radius;
            CropWidthRatio = cropWidthRatio;
            CropHeightRatio = cropHeightRatio;
            BorderSize = borderSize;
            BorderHexColor = borderHexColor;
        }

        public double Radius { get; }
        public double CropWidthRatio { get; }
        public double CropHeightRatio { get; }
        public double BorderSize { get; }
        public string BorderHexColor { get; }
    }
}

// Stands in for the device side of Xamarin.Essentials: thrown where the device lacks a feature.
using System;

namespace Xamarin.Essentials
{
    public class FeatureNotSupportedException : NotSupportedException
    {
    }
}

/*
 * Records one customer visit's check-in and check-out, with the latitude and longitude captured at
 * each end and the two times. Every coordinate and time is nullable, so a record can hold a
 * check-in while its out values are still null.
 */
using Ninject;
using System;
using Xamarin.Forms;
using Xamarin.Essentials;
using DrameVik.Services;
using Plugin.Media.Abstractions;
using Plugin.Media;
using Microsoft.AppCenter.Crashes;
using DrameVik.Services.Enum;
using DrameVik.Models;
using Plugin.Connectivity;

namespace DrameVik.Models
{
    public class CustomerInOutModel
    {
        public string ID { get; set; }
        public string CustomerId { get; set; }
        public string CustomerName { get; set; }
        public double? InLatitude { get; set; }
        public double? InLongitude { get; set; }
        public double? OutLatitude { get; set; }
        public double? OutLongitude { get; set; }

        public DateTime? CheckIn { get; set; }
        public DateTime? Checkout { get; set; }
    }
}

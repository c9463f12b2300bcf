// Stands in for the watch: Xamarin.Forms' platform services, with the main thread being the
// headless screen's main loop.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Tizen
{
    internal class HeadlessPlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !Screen.IsMainThread;

        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public string RuntimePlatform => Device.Tizen;

        public void BeginInvokeOnMainThread(Action action)
        {
            Screen.Post(action);
        }

        public Ticker CreateTicker()
        {
            return new HeadlessTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                    return 12;
                case NamedSize.Large:
                    return 18;
                default:
                    return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            return new HttpClient().GetStreamAsync(uri, cancellationToken);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Opening a URI does nothing in this stub, unlike Xamarin.Forms on Tizen, which launches
        /// the URI through an app control.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
        }

        /// <summary>
        /// Runs the callback on the main loop after each interval until it returns false.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Screen.Post(() =>
            {
                if (!callback())
                {
                    timer.Dispose();
                }
            }), null, interval, interval);
        }

        public void QuitApplication()
        {
            Screen.Post(Screen.Quit);
        }

        /// <summary>
        /// Every view measures 0 x 0 in this stub, unlike Xamarin.Forms on Tizen, which measures
        /// the view's native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            return new SizeRequest(new Size(0, 0));
        }
    }
}

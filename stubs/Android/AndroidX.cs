// Stand-in for the AndroidX members the head calls (Xamarin.AndroidX.Core, .AppCompat): runtime permissions,
// which the phone's user allows when asked, the app's FileProvider, the menu items of a bottom bar, and
// AppCompatActivity.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        internal static readonly HashSet<string> Granted = new HashSet<string>();

        public static Permission CheckSelfPermission(Context context, string permission)
        {
            lock (Granted)
            {
                return Granted.Contains(permission) ? Permission.Granted : Permission.Denied;
            }
        }
    }

    public static class FileProvider
    {
        /// <summary>
        /// A content URI naming the file by its path from the root, as a provider with a root-path entry gives.
        /// </summary>
        public static global::Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            return global::Android.Net.Uri.Parse("content://" + authority + "/root" + file.AbsolutePath);
        }
    }
}

namespace AndroidX.Core.App
{
    using AndroidX.Core.Content;

    public static class ActivityCompat
    {
        /// <summary>
        /// The phone asks its user, who allows: the permissions are granted, and the activity hears so on the
        /// main thread, as from the system's dialog.
        /// </summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var results = new Permission[permissions.Length];
            lock (ContextCompat.Granted)
            {
                foreach (var permission in permissions)
                {
                    ContextCompat.Granted.Add(permission);
                    Console.WriteLine("[permission] " + permission + " allowed");
                }
            }
            new Handler(Looper.MainLooper).Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, results));
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Activity
    {
    }
}

namespace AndroidX.AppCompat.View.Menu
{
    public class MenuItemImpl : Java.Lang.Object
    {
        internal MenuItemImpl(string title)
        {
            Title = title;
        }

        public string Title { get; }

        public bool IsChecked { get; private set; }

        public MenuItemImpl SetChecked(bool isChecked)
        {
            IsChecked = isChecked;
            return this;
        }
    }
}

// Stand-in for Android.Content, Android.OS, Android.Runtime, Android.Util and Android.Net: only the members the app calls.
using System;
using System.Collections.Generic;
using Android.Views;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string LocationService = "location";
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";

        public virtual Context ApplicationContext => Android.App.Application.Context;
        public virtual Android.Content.Res.Resources Resources => Android.Content.Res.Resources.Instance;
        public virtual string PackageName => Phone.PackageName;
        public virtual PM.PackageManager PackageManager => new PM.PackageManager();
        public PM.ApplicationInfo ApplicationInfo => new PM.ApplicationInfo();

        /// <summary>
        /// Only the layout inflater, location and connectivity names give a service here. Any other
        /// name, InputMethodService included, gives null, while Android returns its input method
        /// manager for it.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name) => name switch
        {
            LayoutInflaterService => new LayoutInflater(this),
            LocationService => new Android.Locations.LocationManager(),
            ConnectivityService => new Android.Net.ConnectivityManager(),
            _ => null
        };

        public virtual void StartActivity(Intent intent) => Phone.StartActivity(null, intent, -1);

        public Java.IO.File GetExternalFilesDir(string type)
        {
            var dir = System.IO.Path.Combine(Phone.DataDir, "files", type ?? "");
            System.IO.Directory.CreateDirectory(dir);
            return new Java.IO.File(dir);
        }

        /// <summary>
        /// In this stub FilesDir is the same folder as GetExternalFilesDir(null), while on Android
        /// the internal files folder and the external one are separate.
        /// </summary>
        public Java.IO.File FilesDir => GetExternalFilesDir(null);
    }

    public class ContextWrapper : Context { }

    public interface IDialogInterface { void Dismiss(); void Cancel(); }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x04000000, GrantReadUriPermission = 1, NoHistory = 0x40000000, ClearTask = 0x8000 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";

        readonly Dictionary<string, object> _extras = new Dictionary<string, object>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context context, Type type) { Component = type; }

        public Type Component { get; set; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public IDictionary<string, object> ExtrasMap => _extras;
        public Android.OS.Bundle Extras => _extras.Count == 0 ? null : new Android.OS.Bundle(_extras);

        public Intent PutExtra(string key, string value) { _extras[key] = value; return this; }
        public Intent PutExtra(string key, int value) { _extras[key] = value; return this; }
        public Intent PutExtra(string key, long value) { _extras[key] = value; return this; }
        public Intent PutExtra(string key, bool value) { _extras[key] = value; return this; }
        public Intent PutExtra(string key, double value) { _extras[key] = value; return this; }

        public string GetStringExtra(string key) => _extras.TryGetValue(key, out var v) ? v as string : null;
        public int GetIntExtra(string key, int defaultValue) => _extras.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public long GetLongExtra(string key, long defaultValue) => _extras.TryGetValue(key, out var v) && v is long l ? l : defaultValue;
        public bool GetBooleanExtra(string key, bool defaultValue) => _extras.TryGetValue(key, out var v) && v is bool b ? b : defaultValue;
        public double GetDoubleExtra(string key, double defaultValue) => _extras.TryGetValue(key, out var v) && v is double d ? d : defaultValue;
        public bool HasExtra(string key) => _extras.ContainsKey(key);

        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetData(Android.Net.Uri uri) { Data = uri; return this; }
        public Intent SetDataAndType(Android.Net.Uri uri, string type) { Data = uri; Type = type; return this; }

        public override string ToString() => Component != null ? Component.Name : $"{Action} {Data} {Type}".Trim();
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400, KeyboardHidden = 0x20, Keyboard = 0x10 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
    public enum Permission { Denied = -1, Granted = 0 }
    public enum PackageInfoFlags { MetaData = 0x80 }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
        public long LongVersionCode { get; set; }
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        /// <summary>
        /// The manifest attribute comes back as written, so a label given as a string resource
        /// reference is not resolved as Android would resolve it.
        /// </summary>
        public string LoadLabel(PackageManager pm) => Phone.Manifest("label");
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// The package name is ignored: any name gives this app's manifest data, while Android
        /// throws NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) =>
            new PackageInfo { VersionName = Phone.Manifest("versionName"), LongVersionCode = long.TryParse(Phone.Manifest("versionCode"), out var v) ? v : 0 };
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public int HeightPixels { get; set; } = 1920;
        public int WidthPixels { get; set; } = 1080;
        public float Density { get; set; } = 3f;
    }

    public static class Log
    {
        /// <summary>
        /// These drop the message and return 0, while Android's Log writes to the system log and
        /// returns the number of bytes written.
        /// </summary>
        public static int Debug(string tag, string msg) => 0;
        public static int Error(string tag, string msg) => 0;
        public static int Info(string tag, string msg) => 0;
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> _map;
        public Bundle() { _map = new Dictionary<string, object>(); }
        internal Bundle(Dictionary<string, object> map) { _map = new Dictionary<string, object>(map); }
        public string GetString(string key) => _map.TryGetValue(key, out var v) ? v as string : null;
        public void PutString(string key, string value) => _map[key] = value;
        public bool ContainsKey(string key) => _map.ContainsKey(key);
    }

    public enum BuildVersionCodes { Lollipop = 21, M = 23, N = 24, O = 26, P = 28, Q = 29, R = 30 }

    public static class Build
    {
        public static string Model => "Phone stand-in";
        public static string Manufacturer => "stand-in";
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public class RegisterAttribute : Attribute { public RegisterAttribute(string name) { } }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string _text;
        Uri(string text) { _text = text; }
        public static Uri Parse(string text) => new Uri(text);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);
        public string Path => _text.StartsWith("file://") ? _text.Substring(7) : _text;
        public override string ToString() => _text;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => Phone.NetworkOn;
        public bool IsConnectedOrConnecting => Phone.NetworkOn;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo => Phone.NetworkOn ? new NetworkInfo() : null;
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string Internet = "android.permission.INTERNET";
        }
    }
}

using System;
using System.Linq;
using Android;
using ErpServer;
using Microsoft.AspNetCore.Builder;

namespace ERP.Tests
{
    /// <summary>Each test gets the server stand-in on a free port with a fresh store, and a fresh phone.</summary>
    public abstract class AppTest : PhoneTest, IDisposable
    {
        protected readonly ErpStore Store = ErpStore.Load();
        readonly WebApplication _server;

        protected AppTest()
        {
            _server = ErpServerApp.Create(new[] { "--urls", "http://127.0.0.1:0" }, Store);
            _server.StartAsync().GetAwaiter().GetResult();
            MyStatic_Class._Service_URL = _server.Urls.First() + "/";
        }

        public void Dispose() => _server.DisposeAsync().AsTask().GetAwaiter().GetResult();

        /// <summary>Points the app at a service that takes every Set_ call and answers every other call with null.</summary>
        protected static WebApplication Null_Service()
        {
            var app = WebApplication.Create(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default", "Warning" });
            app.MapPost("/api/{method}", (string method) => method.StartsWith("Set_") ? "{\"_Result\":true}" : "null");
            app.StartAsync().GetAwaiter().GetResult();
            MyStatic_Class._Service_URL = app.Urls.First() + "/";
            return app;
        }

        /// <summary>Signs the seed user in from the start screen; returns the screen after.</summary>
        protected static string SignIn(string password = "demo123")
        {
            Phone.Start(Phone.MainLauncher(typeof(MyStatic_Class).Assembly));
            Do("type et_user_id demo");
            Do("type et_password " + password);
            return Do("tap btn_login");
        }

        /// <summary>A small JPEG for the phone's camera to take next.</summary>
        protected static void NextPhoto()
        {
            string path = System.IO.Path.Combine(Phone.DataDir, "photo.jpg");
            using (var image = new SixLabors.ImageSharp.Image<SixLabors.ImageSharp.PixelFormats.Rgba32>(64, 48))
            {
                SixLabors.ImageSharp.ImageExtensions.SaveAsJpeg(image, path);
            }
            Do("camera " + path);
        }

        /// <summary>The text of the report file the phone was last asked to show.</summary>
        protected static string LastReport()
        {
            string intent = Phone.Printed.Last();
            string path = intent.Substring(intent.IndexOf("file://") + 7).Split(' ')[0];
            return System.IO.File.ReadAllText(path);
        }

        /// <summary>Signs in and opens a main-menu card, then a card of that sub-menu.</summary>
        protected static string Open(string menu_card, string sub_card)
        {
            SignIn();
            Do("tap " + menu_card);
            return Do("tap " + sub_card);
        }
    }
}

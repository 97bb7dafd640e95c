// Stand-in for the company's ERP web service, which no machine here can reach. It keeps its data in
// memory, seeded from seed.json (users, master lists, and the service requests, towers, thanas and
// contact persons that reach the company by other roads). The app posts the JSON of a BO to
// POST /api/{Method} and reads the reply as JSON (Newtonsoft, as the BO classes use public fields);
// photos sent in _img_byte are served as JPEG at GET/HEAD /images/{kind}/{id}.jpg. Reports are
// rendered as plain text/CSV: there is no report renderer.
//
// As a program: dotnet run --project stubs/ErpServer [--urls http://127.0.0.1:PORT] (default
// http://127.0.0.1:5080). In-process (tests): ErpServerApp.Create(new[] { "--urls",
// "http://127.0.0.1:0" }, ErpStore.Load()), await app.StartAsync(), the address is in app.Urls.
using System.Reflection;
using Newtonsoft.Json;

namespace ErpServer
{
    public static class ErpServerApp
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";

        /// <summary>
        /// The server on the given store (a fresh one from seed.json when null). The store is also
        /// a DI singleton: app.Services.GetRequiredService&lt;ErpStore&gt;().
        /// </summary>
        public static WebApplication Create(string[] args, ErpStore store = null)
        {
            store ??= ErpStore.Load();
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            if (string.IsNullOrEmpty(builder.Configuration["urls"])) builder.WebHost.UseUrls(DefaultUrl);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSingleton(store);
            var app = builder.Build();
            var service = new ErpService(store);

            app.MapPost("/api/{method}", async (string method, HttpRequest request) =>
            {
                var m = typeof(ErpService).GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (m == null || m.DeclaringType != typeof(ErpService)) return Results.NotFound("No such method: " + method);
                string body = await new StreamReader(request.Body).ReadToEndAsync();
                object arg = JsonConvert.DeserializeObject(string.IsNullOrWhiteSpace(body) ? "{}" : body, m.GetParameters()[0].ParameterType);
                object result;
                try
                {
                    lock (store.Sync) result = m.Invoke(service, new[] { arg });
                }
                catch (TargetInvocationException e)
                {
                    return Results.Problem(e.InnerException?.Message);
                }
                return Results.Content(JsonConvert.SerializeObject(result), "application/json");
            });

            app.MapMethods("/images/{kind}/{id}.jpg", new[] { "GET", "HEAD" }, (string kind, string id) =>
            {
                byte[] image;
                lock (store.Sync) store.Images.TryGetValue(kind + "/" + id, out image);
                return image == null ? Results.NotFound() : Results.File(image, "image/jpeg");
            });
            return app;
        }
    }

    internal static class Program
    {
        private static void Main(string[] args) => ErpServerApp.Create(args).Run();
    }
}

// Stand-in for the weather API server: starts it (`dotnet run -- --urls http://127.0.0.1:PORT [--data file]`) or, for tests, in-process.
using System;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Unicode;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace MausamServer
{
    public static class Program
    {
        /// <summary>The data file shipped beside the assembly.</summary>
        public const string DataFileName = "MausamData.json";

        /// <summary>The setting that names another data file (also `--data`).</summary>
        public const string DataFileSetting = "MAUSAM_SERVER_DATA";

        public static Task Main(string[] args)
        {
            return Build(args, null, false).RunAsync();
        }

        /// <summary>
        /// Starts the server on url (e.g. http://127.0.0.1:0 for a free port; app.Urls then holds
        /// the bound address) with the given data file or the setting's or the shipped one. The
        /// caller disposes the app. Its MausamData and DeviceStore are in app.Services.
        /// </summary>
        public static async Task<WebApplication> StartAsync(string url, string dataFile = null)
        {
            var app = Build(new[] { "--urls", url, "--hostBuilder:reloadConfigOnChange", "false" }, dataFile, true);
            await app.StartAsync();
            return app;
        }

        private static WebApplication Build(string[] args, string dataFile, bool quiet)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            if (quiet)
            {
                builder.Logging.ClearProviders();
            }
            dataFile ??= builder.Configuration["data"] ?? builder.Configuration[DataFileSetting] ?? Path.Combine(AppContext.BaseDirectory, DataFileName);
            builder.Services.AddSingleton(MausamData.Load(dataFile));
            builder.Services.AddSingleton<DeviceStore>();
            builder.Services.ConfigureHttpJsonOptions(options =>
            {
                options.SerializerOptions.PropertyNamingPolicy = null;
                options.SerializerOptions.Encoder = JavaScriptEncoder.Create(UnicodeRanges.BasicLatin, UnicodeRanges.Devanagari);
            });
            var app = builder.Build();
            MausamApi.Map(app);
            return app;
        }
    }
}

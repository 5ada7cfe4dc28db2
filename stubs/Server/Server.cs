// Stand-in for the company's server: serves products and storage products from the JSON files
// beside it and the product images, and takes uploaded inventory records. Loopback only; the
// address is INVENTUR_SERVER_URL, as for the app.
using System;
using System.IO;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

public static class Server
{
    static readonly string folder = AppContext.BaseDirectory;

    public static WebApplication Start(string url)
    {
        WebApplication app = WebApplication.Create();
        app.Urls.Add(url);
        app.Use(async (context, next) =>
        {
            Console.WriteLine(context.Request.Method + " " + context.Request.Path);
            await next();
        });
        app.MapGet("/products", (HttpRequest request) =>
        {
            JsonArray products = JsonNode.Parse(File.ReadAllText(Path.Combine(folder, "products.json"))).AsArray();
            foreach (JsonNode product in products)
            {
                if (product["image_id"] != null)
                {
                    product["image_url"] = request.Scheme + "://" + request.Host + "/images/" + product["image_id"] + ".png";
                }
            }
            return Results.Text(products.ToJsonString(), "application/json");
        });
        app.MapGet("/storage_products", () => Results.File(Path.Combine(folder, "storage_products.json"), "application/json"));
        app.MapGet("/images/{name}", (string name) => Results.File(Path.Combine(folder, Path.GetFileName(name)), "image/png"));
        app.MapPost("/inventory", async (HttpRequest request) =>
        {
            try
            {
                JsonArray items = (await JsonNode.ParseAsync(request.Body)).AsArray();
                return Results.Json(new { success = true, message = items.Count + " Inventurdaten empfangen" });
            }
            catch (Exception)
            {
                return Results.Json(new { success = false, message = "Inventurdaten nicht lesbar" });
            }
        });
        app.Start();
        return app;
    }

    public static void Main()
    {
        Start(Environment.GetEnvironmentVariable("INVENTUR_SERVER_URL") ?? "http://localhost:5080/").WaitForShutdown();
    }
}

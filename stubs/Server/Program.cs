// Stands in for ObvaTia's backend: `dotnet run --project stubs/Server -- --urls http://127.0.0.1:5000`.
Stubs.Server.ServerHost.Build(args).Run();

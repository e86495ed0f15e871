// Stand-in for the member's back-end: starts the server on the address given with --urls (default http://127.0.0.1:5080).
Dradanor.Server.DradanorServer.Create(args).Run();

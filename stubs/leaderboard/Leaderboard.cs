// Replacement for the online leaderboard web service that controlaScores talks to: one board in
// memory, one entry a name, answering its three GET requests, also when they are sent to it as a
// proxy (it reads their path whatever their host). Start it with
//   dotnet run --project stubs/leaderboard --urls http://127.0.0.1:PORT
using System.Collections.Concurrent;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

public static class Leaderboard
{
	public static WebApplication Build(string[] args) {
		WebApplication app = WebApplication.CreateBuilder(args).Build();
		var board = new ConcurrentDictionary<string, int>();
		// The game form-encodes the name, so a '+' stands for a space.
		app.MapGet("/lb/{code}/add/{name}/{score:int}", (string name, int score) => {
			board[name.Replace('+', ' ')] = score;
			return "OK";
		});
		app.MapGet("/lb/{code}/delete/{name}", (string name) => {
			board.TryRemove(name.Replace('+', ' '), out _);
			return "OK";
		});
		// One entry a line, the name then the score split by '|', highest first.
		app.MapGet("/lb/{code}/pipe", () =>
			string.Concat(board.OrderByDescending(e => e.Value).Select(e => e.Key + "|" + e.Value + "\n")));
		return app;
	}

	public static void Main(string[] args) => Build(args).Run();
}

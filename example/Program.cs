// The program's start: dotnet run --project example -- SCENE, typed commands on standard input.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Run(args.Length > 0 ? args[0] : "Op", Console.In, Console.Out);
	}
}

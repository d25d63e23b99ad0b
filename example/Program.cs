// The host's console program: `dotnet run --project example [-- --data DIR]`, commands on standard input.
using System;

namespace HorseHotel.Host
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string data = "save";
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--data")
				{
					data = args[i + 1];
				}
			}
			Host host = new Host(data);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string shown = host.Execute(line);
				if (shown == null)
				{
					break;
				}
				Console.Write(shown);
			}
		}
	}
}

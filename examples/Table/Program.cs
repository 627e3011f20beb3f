using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

/// <summary>
/// Starts a table: the 3D one (GameController3D), or with "2d" the 2D one (GameController) with
/// envelope cards, or with "2d 3d" with 3D cards. Frames run paced to real time; typed commands are
/// read on a second thread and carried out between frames. End of input or "quit" ends it.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Table table = args.Length > 0 && args[0] == "2d" ? (Table)new Table2D(args.Length > 1 && args[1] == "3d") : new Table3D();
		ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
		bool ended = false;
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			{
				string[] words = line.Trim().Split(' ');
				double seconds;
				if (words[0] == "wait" && words.Length == 2 && double.TryParse(words[1], out seconds))
				{
					Thread.Sleep(TimeSpan.FromSeconds(seconds));
				}
				else
				{
					lines.Enqueue(line);
				}
			}
			ended = true;
		});
		reader.IsBackground = true;
		reader.Start();

		DateTime start = DateTime.Now;
		IEnumerator action = null;
		for (long frame = 1; ; frame++)
		{
			string next;
			if (action == null && lines.TryDequeue(out next))
			{
				Console.WriteLine("> " + next.Trim());
				action = table.execute(next).GetEnumerator();
			}
			else if (action == null && ended && lines.IsEmpty)
			{
				break;
			}
			if (action != null && !action.MoveNext())
			{
				action = null;
			}
			EngineHost.Step();
			TimeSpan ahead = start.AddSeconds(frame * Time.deltaTime) - DateTime.Now;
			if (ahead > TimeSpan.Zero)
			{
				Thread.Sleep(ahead);
			}
		}
	}
}

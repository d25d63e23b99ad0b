// Replacement for the maker's framework (elbeRo): the developer console (IMGUI pages) and the text-command console.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace elbeRo.Debugging.Console
{
	/// <summary>A page of the developer console: Name is its tab, OnGUI draws it with IMGUI.</summary>
	public abstract class AbstractConsole
	{
		public abstract string Name { get; }

		public abstract void OnGUI();
	}

	/// <summary>
	/// The developer console window: a button per AbstractConsole page (every concrete subclass in the loaded assemblies,
	/// made once), and the chosen page drawn below them. The "Console" button opens and closes it.
	/// </summary>
	[AddComponentMenu("elbeRo/Debugging/Developer Console")]
	public class DeveloperConsole : MonoBehaviour
	{
		private List<AbstractConsole> pages;
		private AbstractConsole selected;
		private bool open;

		private IList<AbstractConsole> Pages
		{
			get
			{
				if (pages == null) pages = FindPages();
				return pages;
			}
		}

		private static List<AbstractConsole> FindPages()
		{
			List<AbstractConsole> result = new List<AbstractConsole>();
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException exception)
				{
					types = exception.Types.Where(t => t != null).ToArray();
				}

				foreach (Type type in types)
				{
					if (!type.IsAbstract && typeof(AbstractConsole).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
					{
						result.Add((AbstractConsole)Activator.CreateInstance(type));
					}
				}
			}
			result.Sort((a, b) => string.CompareOrdinal(a.Name, b.Name));
			return result;
		}

		private void OnGUI()
		{
			if (GUILayout.Button("Console"))
			{
				open = !open;
			}
			if (!open) return;

			GUILayout.BeginHorizontal();
			IList<AbstractConsole> list = Pages;
			for (int i = 0; i < list.Count; i++)
			{
				if (GUILayout.Button(list[i].Name))
				{
					selected = list[i];
				}
			}
			GUILayout.EndHorizontal();

			if (selected != null)
			{
				selected.OnGUI();
			}
		}
	}

	/// <summary>
	/// Text commands: Register(name, handler) adds one; Execute("name arg1 arg2") calls the handler with the arguments
	/// after the name and gives back its answer. Dropped when the engine resets.
	/// </summary>
	public static class TextConsole
	{
		private static readonly Dictionary<string, Func<string[], string>> commands = new Dictionary<string, Func<string[], string>>(StringComparer.OrdinalIgnoreCase);

		static TextConsole()
		{
			EngineLoop.Resetting += () => commands.Clear();
		}

		public static void Register(string command, Func<string[], string> handler)
		{
			commands[command] = handler;
		}

		public static string Execute(string line)
		{
			string[] parts = (line ?? string.Empty).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return string.Empty;

			Func<string[], string> handler;
			if (!commands.TryGetValue(parts[0], out handler))
			{
				return "Unknown command: " + parts[0];
			}

			try
			{
				return handler(parts.Skip(1).ToArray()) ?? string.Empty;
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
				return "Error: " + exception.Message;
			}
		}
	}
}

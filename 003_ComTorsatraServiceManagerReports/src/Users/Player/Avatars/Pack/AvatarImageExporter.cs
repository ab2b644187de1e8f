using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack
{
	/// <summary>
	/// Gives avatars file names to be saved under: each avatar's name (or "avatar" for one
	/// without), made unique among themselves and the names taken already by a number.
	/// </summary>
	internal class AvatarImageExporter
	{
		private const string DEFAULT_NAME = "avatar";
		private const string DEFAULT_EXTENSION = ".png";

		private readonly HashSet<string> takenNames;

		public AvatarImageExporter()
			: this(new string[0])
		{
		}

		public AvatarImageExporter(IEnumerable<string> takenNames)
		{
			this.takenNames = new HashSet<string>(takenNames, System.StringComparer.OrdinalIgnoreCase);
		}

		public IEnumerable<(string fileName, Image image)> UnifyFileNames(IEnumerable<AvatarContent> avatars)
		{
			return avatars.Select(avatar => (GetUniqueName(avatar.Name), avatar.GetImage())).ToList();
		}

		private string GetUniqueName(string name)
		{
			var baseName = string.IsNullOrEmpty(name) ? DEFAULT_NAME : Path.GetFileNameWithoutExtension(name);
			var extension = string.IsNullOrEmpty(Path.GetExtension(name)) ? DEFAULT_EXTENSION : Path.GetExtension(name);
			var candidate = baseName + extension;
			for (var number = 1; takenNames.Contains(candidate); number++)
			{
				candidate = $"{baseName} ({number}){extension}";
			}

			takenNames.Add(candidate);
			return candidate;
		}
	}
}

using System.Drawing;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.UIComponents.UserGUI.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack
{
	/// <summary>
	/// An avatar of a pack: a stored one by its id, a new one by the name of its file, and its
	/// image.
	/// </summary>
	public class AvatarContent
	{
		/// <summary>
		/// A new avatar from a file.
		/// </summary>
		public AvatarContent(string name, FileStorageItem image)
		{
			Name = name;
			Image = image;
		}

		/// <summary>
		/// A stored avatar, or a stored one with a new image.
		/// </summary>
		public AvatarContent(BLBaseGUID id, FileStorageItem image)
		{
			Id = id;
			Name = image.Name;
			Image = image;
		}

		public AvatarContent(TAvatarContent transport, IServer server)
		{
			Id = transport.id.GetBaseGUID();
			Name = transport.name;
			// A server that sends the image's bytes with the pack spares the download from its storage.
			Image = transport.image?.bytes != null
				? new FileStorageItem(transport.image.guid.GetBaseGUID(), transport.image.fileName, transport.image.bytes)
				: transport.image.Create(server);
		}

		/// <summary>
		/// The stored avatar's id; null for a new one.
		/// </summary>
		public BLBaseGUID Id { get; }

		public string Name { get; }

		public FileStorageItem Image { get; }

		/// <summary>
		/// The image, decoded.
		/// </summary>
		public Image GetImage()
		{
			return Image.Bytes.ToImage();
		}

		public TAvatarContent CreateTransport()
		{
			return new TAvatarContent { id = Id.PrepareGuid(), name = Name, image = Image.ConvertToTransport() };
		}
	}
}

/*
 * Backs the window that creates, edits or views one avatars pack. A factory method fixes the mode.
 * Load then fills the fields with defaults in create mode, or from the repository otherwise. The
 * commands add, replace, delete and export 208x208 images in Avatars, and changes to
 * SelectedAvatars recheck which of them can run. Save sends system packs to SetSystem and others
 * to SetStandard, and a standard pack gets a Schedule. For a published pack it first asks the user
 * to confirm any edit that would unpublish it, archive it or drop avatars.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.UIComponents.UserGUI.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using NodaTime;
using Image = System.Drawing.Image;
using Size = System.Drawing.Size;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack.View
{
	internal class AvatarsPackViewModel : AsyncSaveViewModel, IAsyncLoadViewModel
	{
		/// <summary>
		/// Every imported or replacement image must match this size exactly, so
		/// GetImageBytesFromFile rejects a 200x208 file.
		/// </summary>
		private static readonly Size avatarSize = new Size(208, 208);

		private readonly OperationType operationType;
		/// <summary>
		/// Null in create mode, because CreatePack passes null; Load reads it only outside create
		/// mode.
		/// </summary>
		private readonly BLBaseGUID packId;

		private readonly AvatarsPackRepository repository;
		private readonly SessionContext context;
		/// <summary>
		/// Set by Load when editing or viewing, or by SaveStandard when creating; SaveSystem and
		/// ValidatePublishedPack read it without a null check.
		/// </summary>
		private AvatarsPack? pack;
		
		private string name = null!;
		private LocalDateTime publishDate;
		private bool isArchive;
		private LocalDateTime archiveDate;
		private ObservableCollection<AvatarContent> selectedAvatars = null!;
		private string status = null!;

		public static AvatarsPackViewModel CreatePack(AvatarsPackRepository repository, SessionContext context)
		{
			return new AvatarsPackViewModel(OperationType.Create, null, false, repository, context);
		}

		public static AvatarsPackViewModel EditPack(BLBaseGUID packId, bool isSystem, AvatarsPackRepository repository, SessionContext context)
		{
			return new AvatarsPackViewModel(OperationType.Edit, packId, isSystem, repository, context);
		}

		public static AvatarsPackViewModel ViewPack(BLBaseGUID packId, bool isSystem, AvatarsPackRepository repository,
			SessionContext context)
		{
			return new AvatarsPackViewModel(OperationType.View, packId, isSystem, repository, context);
		}

		private AvatarsPackViewModel(OperationType operationType, BLBaseGUID? packId, bool isSystem,
			AvatarsPackRepository repository, SessionContext context)
		{
			this.operationType = operationType;
			this.packId = packId!;
			this.repository = repository;
			this.context = context;

			// View mode makes the form read-only, including the time zone picker created below.
			IsReadOnly = IsViewMode;

			IsSystem = isSystem;
			TimeZoneViewModel = new TimeZoneViewModel(context.SessionData.TimeZoneIds) { IsReadOnly = IsReadOnly };
			Avatars = new ObservableCollection<AvatarContent>();
			// NoAvatars is computed, so its change is announced on every add, remove or replace in
			// Avatars.
			Avatars.CollectionChanged += delegate { OnPropertyChanged(nameof(NoAvatars)); };

			SelectedAvatars = new ObservableCollection<AvatarContent>();

			LoadAvatarsCommand = new DelegateCommand(LoadAvatars);
			AddFromFilesCommand = new DelegateCommand<IEnumerable<string>>(AddFromFiles);
			DeleteAvatarCommand = new DelegateCommand(DeleteAvatars, CanDeleteAvatars);
			ReplaceImageCommand = new DelegateCommand(ReplaceImage, CanReplaceImage);
			ExportImagesCommand = new DelegateCommand(ExportImages, CanExportImages);

			// Delete, replace and export depend on the selection, so their CanExecute is checked
			// again whenever it changes.
			SelectedAvatars.CollectionChanged += delegate
			{
				DeleteAvatarCommand.RaiseCanExecuteChanged();
				ReplaceImageCommand.RaiseCanExecuteChanged();
				ExportImagesCommand.RaiseCanExecuteChanged();
			};

			OpenWebDocPageCommand = new DelegateCommand(OpenWebDocPage);
		}

		public bool IsCreateMode => operationType == OperationType.Create;
		public bool IsEditMode => operationType == OperationType.Edit;
		public bool IsViewMode => operationType == OperationType.View;

		public bool IsSystem { get; }

		public string Name
		{
			get => name;
			set => SetPropertyValue(ref name, value);
		}

		public LocalDateTime PublishDate
		{
			get => publishDate;
			set
			{
				// ArchiveDate's rule compares it with PublishDate, so a new publish date checks it
				// again.
				if (SetPropertyValue(ref publishDate, value))
					Validate(nameof(ArchiveDate));
			}
		}

		public TimeZoneViewModel TimeZoneViewModel { get; }

		public bool IsArchive
		{
			get => isArchive;
			set
			{
				// Toggling archiving turns the ArchiveDate check on or off, so it is checked
				// again.
				if (SetPropertyValue(ref isArchive, value))
					Validate(nameof(ArchiveDate));
			}
		}

		public LocalDateTime ArchiveDate
		{
			get => archiveDate;
			set => SetPropertyValue(ref archiveDate, value);
		}

		public ICommand LoadAvatarsCommand { get; }
		public ICommand<IEnumerable<string>> AddFromFilesCommand { get; }
		public DelegateCommand DeleteAvatarCommand { get; }
		public DelegateCommand ReplaceImageCommand { get;}
		public DelegateCommand ExportImagesCommand { get; }
		public ObservableCollection<AvatarContent> Avatars { get; }

		public bool NoAvatars => Avatars.Count == 0;

		public ObservableCollection<AvatarContent> SelectedAvatars
		{
			get => selectedAvatars;
			set => SetPropertyValue(ref selectedAvatars, value);
		}

		public ICommand OpenWebDocPageCommand { get; }

		public string Status
		{
			get => status;
			set => SetPropertyValue(ref status, value);
		}

		public async Task Load()
		{
			// Create mode has nothing to fetch: it uses the default time zone, publishes at the
			// current time there, and extends that time with ExtendToDay for the archive date.
			if (IsCreateMode)
			{
				TimeZoneViewModel.SetDefault();
				LocalDateTime publishDate = TimeZoneViewModel.SelectedTimeZoneItem.ZonedNow.LocalDateTime;
				PublishDate = publishDate;
				ArchiveDate = publishDate.ExtendToDay();
				return;
			}

			IsLoading = true;
			
			var packResult = await repository.Get(packId);
			// On a failed load the method stops here and leaves the fields unfilled.
			if (!packResult.IsLoaded)
				return;

			IsLoading = false;

			pack = packResult.Value;

			Name = pack.Name;

			Schedule schedule = pack.Schedule;
			PublishDate = schedule.PublishDate;
			TimeZoneViewModel.SelectedTimeZoneId = schedule.TimeZone.Id;
			IsArchive = schedule.ArchiveDate.HasValue;
			// Without an archive date, IsArchive becomes false, yet ArchiveDate still gets a
			// default of the current time extended with ExtendToDay.
			ArchiveDate = schedule.ArchiveDate ?? TimeZoneViewModel.SelectedTimeZoneItem.ZonedNow.LocalDateTime
				.ExtendToDay();

			foreach (AvatarContent content in pack.Avatars)
				Avatars.Add(content);

			// The status text comes from the DYID_AVATARS_PACK_STATUS dictionary after its entries
			// are mapped to AvatarsPackStatus values through the constant ids.
			var enumConverter = new AvatarsPackStatusEnumConverter(context.Constants.AvatarsPackStatusIds);
			IReadOnlyDictionary<AvatarsPackStatus, string> dict =
				enumConverter.ConvertDictionary(context.Dictionaries.GetDictionary("DYID_AVATARS_PACK_STATUS"));
			Status = dict[pack.Status];
		}

		private void LoadAvatars()
		{
			string[] files = ImageUtils.OpenImagesDialog();
			AddFromFiles(files);
		}

		/// <summary>
		/// Each file is handled on its own: an unreadable or wrong-size file shows an error and is
		/// skipped. Any other file is appended with its file name, without the folder, passed to
		/// AvatarContent.
		/// </summary>
		private void AddFromFiles(IEnumerable<string> fileNames)
		{
			foreach (var file in fileNames)
			{
				byte[]? bytes = GetImageBytesFromFile(file);
				if (bytes != null)
					Avatars.Add(new AvatarContent(Path.GetFileName(file), new FileStorageItem(bytes)));
			}
		}

		/// <summary>
		/// Returns the bytes in the image's own raw format, or null after an error message.
		/// Image.FromFile throws OutOfMemoryException for data that is not a valid image, while
		/// other failures, such as a missing file, show their own message.
		/// </summary>
		private static byte[]? GetImageBytesFromFile(string fileName)
		{
			try
			{
				using var image = Image.FromFile(fileName);
				if (image.Size == avatarSize)
					return ImageUtils.ToByteArray(image, image.RawFormat);
				MessageHelper.ShowErrorMessage("Image size must be 208x208.");
			}
			catch (OutOfMemoryException)
			{
				MessageHelper.ShowErrorMessage("The file does not have a valid image format.");
			}
			catch (Exception ex)
			{
				MessageHelper.ShowErrorMessage(ex.Message);
			}

			return null;
		}

		private void DeleteAvatars()
		{
			const string deleteResult = "Delete";
			// The dialog returns the text of the clicked button. Any result other than
			// deleteResult, Cancel included, aborts. Outside create mode the text warns that
			// players revert to their previous avatars.
			bool confirmed = MessageDialog.Show(
				IsCreateMode
					? "Delete selected avatars?"
					: "Delete selected avatars?\nPlayers will get their previous avatars.",
				"Delete avatar", MessageBoxIcon.Question, true,
				new[] { deleteResult, Resources.CANCEL }, deleteResult) == deleteResult;
			if (!confirmed)
				return;

			// The loop runs over a copy of the selection, so removing avatars cannot disturb the
			// enumeration if the selection updates as they leave.
			foreach (AvatarContent avatar in SelectedAvatars.ToList())
				Avatars.Remove(avatar);
		}

		private bool CanDeleteAvatars()
		{
			// System packs never allow deletion, whatever is selected.
			return !IsSystem && SelectedAvatars.Any();
		}

		private void ReplaceImage()
		{
			string? filename = ImageUtils.OpenDialogImageFile();
			if (string.IsNullOrEmpty(filename))
				return;
			
			byte[]? bytes = GetImageBytesFromFile(filename);
			if (bytes == null)
				return;

			// Single holds because CanReplaceImage requires exactly one selection. The new content
			// keeps the old Id and the same position in Avatars.
			AvatarContent oldAvatar = SelectedAvatars.Single();
			int index = Avatars.IndexOf(oldAvatar);
			Avatars[index] = new AvatarContent(oldAvatar.Id, new FileStorageItem(bytes));
		}

		private bool CanReplaceImage()
		{
			return SelectedAvatars.Count == 1;
		}

		private void ExportImages()
		{
			using var dialog = new System.Windows.Forms.FolderBrowserDialog();
			if(dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;

			string folder = dialog.SelectedPath;
			// The names of files already in the chosen folder go to the exporter; the
			// drag-and-drop path passes none.
			string[] names = Directory.GetFiles(folder).Select(Path.GetFileName).ToArray();
			var exporter = new AvatarImageExporter(names!);

			ExportImages(SelectedAvatars, folder, exporter);
		}

		private bool CanExportImages()
		{
			return SelectedAvatars.Any();
		}

		public static string[] ExportImagesForDragAndDrop(IEnumerable<AvatarContent> avatars)
		{
			// Drag and drop writes to the temp folder, and the returned full paths become the
			// FileDrop data.
			string folder = Path.GetTempPath();
			var exporter = new AvatarImageExporter();
			return ExportImages(avatars, folder, exporter);
		}

		private static string[] ExportImages(IEnumerable<AvatarContent> avatars, string folder, AvatarImageExporter exporter)
		{
			// Each path is folder + "/" + name, so ToDictionary needs UnifyFileNames to yield
			// distinct names; a repeated path would throw.
			var avatarImages = exporter.UnifyFileNames(avatars)
				.ToDictionary(item => folder + "/" + item.fileName, item => item.image);
			
			foreach (var item in avatarImages)
				item.Value.Save(item.Key);

			return avatarImages.Keys.ToArray();
		}

		/// <summary>
		/// Only Name and ArchiveDate have rules. ArchiveDate is checked only while IsArchive is
		/// set: archiving on Jan 1 with publishing on Jan 2 fails, and equal dates pass.
		/// </summary>
		protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
		{
			switch (propertyName)
			{
				case nameof(Name):
					if (string.IsNullOrWhiteSpace(Name))
						yield return new ValidationError("Name can't be empty");
					break;

				case nameof(ArchiveDate):
					if (IsArchive && ArchiveDate < PublishDate)
						yield return new ValidationError("Cannot be earlier than Publish date.");
					break;
			}
		}

		/// <summary>
		/// For system packs only the avatar list is saved; name and schedule edits are not sent.
		/// </summary>
		protected override Task Save()
		{
			if (!IsSystem)
				return SaveStandard();
			return SaveSystem();
		}

		private async Task SaveSystem()
		{
			// A system pack can only come from EditPack or ViewPack, since CreatePack passes
			// false, so Load has set pack.
			pack!.SetAvatars(Avatars);
			
			var saved = await repository.SetSystem(pack);
			
			OnSave(saved);
		}

		private async Task SaveStandard()
		{
			DateTimeZone timeZone = TimeZoneViewModel.SelectedTimeZoneItem.TimeZone;
			LocalDateTime publish = PublishDate;
			// The archive date is sent only when IsArchive is set; otherwise the schedule has null
			// there.
			Schedule schedule =
				new Schedule(publish, IsArchive ? ArchiveDate : (LocalDateTime?)null, timeZone);

			if (IsCreateMode)
				pack = new AvatarsPack(Name, schedule!);
			else
			{
				// Cancelling the confirmation returns without saving and without calling OnSave.
				if (!ValidatePublishedPack())
					return;

				pack!.Name = Name;
				pack.Schedule = schedule!;
			}

			pack.SetAvatars(Avatars);

			var saved = await repository.SetStandard(pack);
			
			OnSave(saved);
		}

		private bool ValidatePublishedPack()
		{
			// Only a published pack needs confirmation; any other status saves directly.
			if (pack!.Status != AvatarsPackStatus.Published)
				return true;

			string message;
			LocalDateTime now = TimeZoneViewModel.SelectedTimeZoneItem.ZonedNow.LocalDateTime;
			// These sequences are lazy, and they are read while pack.Avatars still holds the
			// loaded list, since SetAvatars runs only after this check.
			IEnumerable<BLBaseGUID> oldAvatarsIds = pack.Avatars.Select(avatar => avatar.Id);
			IEnumerable<BLBaseGUID> editedAvatarsIds = Avatars.Select(avatar => avatar.Id);

			// The cases are tried in order and only the first match is shown. For example, a
			// future publish date together with a deleted avatar shows only the unpublish warning.
			if (PublishDate > now)
				message = "Publish date moved to the future. Pack will be unpublished.\n" +
				          "Players will get their previous avatars.\nContinue?";
			else if (IsArchive && ArchiveDate <= now)
				message = "Archive date has already passed. Pack will be archived.\n" +
				          "Players will get their previous avatars.\nContinue?";
			else if (oldAvatarsIds.Any(id => !editedAvatarsIds.Contains(id)))
				message = "Some avatars was deleted.\n" +
				          "Players will get their previous avatars.\nContinue?";
			else
				return true;

			string saveResult = Resources.SAVE;
			
			return MessageDialog.Show(message, "Save avatars pack", MessageBoxIcon.Question, true,
				new[] { saveResult, Resources.CANCEL }, saveResult) == saveResult;
		}

		/// <summary>
		/// The system or standard page is chosen by IsSystem and opened through Open with the
		/// session's WebDocPageUrl.
		/// </summary>
		private void OpenWebDocPage()
		{
			string url =
				IsSystem ? WebDocPages.DOCS_URL_SYSTEM_AVATARS : WebDocPages.DOCS_URL_STANDARD_AVATARS;

			url.Open(context.WebDocPageUrl);
		}
	}
}

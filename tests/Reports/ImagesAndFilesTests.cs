/*
 * Tests the image picker's checks on size and emptiness, and its copy and clear commands. Relative
 * image addresses are resolved against the server address, and ImageLoader is tried on a real
 * image, on text, and on an address that cannot be reached. Stored files are checked in both
 * directions: a transport item downloads its bytes from a local file server, and
 * ConvertToTransport decides what is sent back. Png builds real PNG bytes of any size, so the size
 * rules can be crossed on purpose.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.ImageLoader;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.UploadImageControl;
using Com.Torsatra.ServiceManager.Tests.AutoUpdater;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.UIComponents.UserGUI.Common;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using Com.Torsatra.ServiceManager.Utils;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports
{
    public class ImagesAndFilesTests
    {
        /// <summary>
        /// Encodes a blank bitmap of the given size as PNG bytes, which is enough for the size
        /// checks and for ImageLoader to accept.
        /// </summary>
        private static byte[] Png(int width, int height)
        {
            using (var bitmap = new Bitmap(width, height))
            {
                return bitmap.ToByteArray(ImageFormat.Png);
            }
        }

        /// <summary>
        /// Flattens the ValidationErrors reported for the Image property into their message
        /// strings, in order.
        /// </summary>
        private static string[] Errors(UploadImageViewModel viewModel)
        {
            return viewModel.GetErrors(nameof(UploadImageViewModel.Image)).Cast<ValidationErrors>().SelectMany(errors => errors.Errors).Select(error => error.Error).ToArray();
        }

        [Fact]
        public void ImagePickerChecksTheImageAgainstItsLimits()
        {
            // AllowedSize asks for exactly 4x4 and MaxSize caps at 3x8. A 4x4 image is 4 wide,
            // over the cap of 3, so only the maximum message appears. A 2x3 image fits under the
            // cap but is not 4x4, so only the exact-size message appears.
            var viewModel = new UploadImageViewModel("http://server.test/") { AllowedSize = new Size(4, 4), MaxSize = new Size(3, 8) };
            // With no image, there is nothing to copy, so the command is disabled.
            Assert.False(viewModel.CopyCommand.CanExecute(null));

            viewModel.Image = Png(4, 4);
            Assert.Equal(new[] { "Maximum image size is 3x8 px" }, Errors(viewModel));
            // Assigning Image directly does not mark it changed, while SetImageFromFile below
            // does.
            Assert.False(viewModel.ImageChanged);
            Assert.True(viewModel.CopyCommand.CanExecute(null));

            // The file is deleted right after SetImageFromFile, so the image has to be read in
            // during that call.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(file, Png(2, 3));
            try
            {
                viewModel.SetImageFromFile(file);
            }
            finally
            {
                File.Delete(file);
            }

            Assert.True(viewModel.ImageChanged);
            Assert.Equal(new[] { "Image size must be 4x4 px" }, Errors(viewModel));

            // Once CanBeEmpty is false, clearing the image gives the empty-value error in place of
            // the size errors.
            viewModel.CanBeEmpty = false;
            viewModel.ClearCommand.Execute(null);
            Assert.Equal(new[] { "Value can't be empty" }, Errors(viewModel));
        }

        [Fact]
        public async Task ImagesLoadFromAddressesResolvedAgainstTheServer()
        {
            var server = new Uri("http://server.test/sm/");
            // Standard Uri resolution applies. A path with a leading slash replaces the whole
            // path, giving /storage/a.png. A bare name resolves under /sm/, because the base ends
            // with a slash. An absolute address is kept unchanged.
            Assert.Equal("http://server.test/storage/a.png", server.SetServerUriToRelativeUri("/storage/a.png").AbsoluteUri);
            Assert.Equal("http://server.test/sm/a.png", server.SetServerUriToRelativeUri("a.png").AbsoluteUri);
            Assert.Equal("https://cdn.test/a.png", server.SetServerUriToRelativeUri("https://cdn.test/a.png").AbsoluteUri);

            // The file has no extension, so the loader has to tell an image from text by the
            // file's content.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                File.WriteAllBytes(file, Png(1, 1));
                var image = await ImageLoader.LoadImage(new Uri(file));
                Assert.True(image.IsSuccess);
                // The same path is overwritten with text, and the load then fails with the
                // not-an-image message.
                File.WriteAllText(file, "no image");
                var text = await ImageLoader.LoadImage(new Uri(file));
                Assert.Equal("The file is not an image.", text.Error);
            }
            finally
            {
                File.Delete(file);
            }

            // An address with nothing serving it gives a failed result rather than an exception.
            Assert.True((await ImageLoader.LoadImage(new Uri("http://127.0.0.1:9/a.png"))).IsFailure);
        }

        [Fact]
        public void StoredFilesDownloadFromTheServerAndNewOnesCarryTheirBytes()
        {
            // The file server serves files under Root. A stored item whose clientFileId is file-7
            // downloads storage/file-7.
            using (var files = new UpdateFilesServer())
            {
                Directory.CreateDirectory(Path.Combine(files.Root, "storage"));
                File.WriteAllBytes(Path.Combine(files.Root, "storage", "file-7"), new byte[] { 1, 2, 3 });
                var server = files.Server();

                // Create turns the transport item into a stored item and fetches its bytes from
                // the server by clientFileId.
                var stored = new TFileStorageItem { guid = new TGuid { value = "image-7" }, clientFileId = "file-7", fileName = "medal.png" }.Create(server);
                Assert.Equal(new BLBaseGUID("image-7"), stored.Id);
                Assert.Equal(new byte[] { 1, 2, 3 }, stored.Bytes);

                var storedTransport = stored.ConvertToTransport();
                // A stored item goes back with its guid and name but null bytes. A new item goes
                // with its bytes and no guid.
                Assert.Equal(("image-7", "medal.png", null), (storedTransport.guid.value, storedTransport.fileName, storedTransport.bytes));

                var added = new FileStorageItem("new.png", new byte[] { 9 }).ConvertToTransport();
                Assert.Equal("new.png", added.fileName);
                Assert.Equal(new byte[] { 9 }, added.bytes);
                Assert.Null(added.guid);

                // Create called on a null transport item gives an item with no id and no bytes,
                // not an exception.
                var none = ((TFileStorageItem)null).Create(server);
                Assert.Null(none.Id);
                Assert.Null(none.Bytes);
                Assert.Throws<ArgumentNullException>(() => new FileStorageItem(null, "x", null));
            }
        }
    }
}

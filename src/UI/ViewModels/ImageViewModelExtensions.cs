/*
 * Adds an extension that swaps an ImageViewModel's displayed image, setting its Source, Url (the
 * file path) and Width together in one call.
 */
using System.Windows.Media;

namespace Alravio.UI.ViewModels
{
    public static class ImageViewModelExtensions
    {
        public static void ChangeImageSource(this ImageViewModel imageViewModel, ImageSource newImageSource, string filePath, int width)
        {
            imageViewModel.Source = newImageSource;
            imageViewModel.Url = filePath;
            imageViewModel.Width = width;
        }
    }
}

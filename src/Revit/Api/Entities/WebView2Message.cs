/*
 * Message data that groups a message name, product details, positive and negative prompts,
 * category value, two slider values, mode, image quality, a base64 image with its width and
 * height, and sign-in email and password.
 */
namespace Alravio.Revit.Api.Entities
{
    public class WebView2Message : BaseRequest
    {
        public string ProductId { get; set; }

        public string WebView2MessageName { get; set; }

        public string ProductName { get; set; }

        public string PositivePrompt { get; set; }

        public string CategorySelectedValue { get; set; }

        public string NegativePrompt { get; set; }

        public double PromptImportanceSlider { get; set; }

        public double DifferenceFromOriginalSlider { get; set; }

        public string Mode { get; set; }

        public int ImageQuality { get; set; }

        public string ImageBase64 { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public string Email { get; set; }

        public string Password { get; set; }
    }
}

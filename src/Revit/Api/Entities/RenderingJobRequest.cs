/*
 * Request body for a rendering job: an image string, prompts with their weights, output width and
 * height, seed and image quality. It also carries the email and product id from BaseRequest.
 */
namespace Alravio.Revit.Api.Entities
{
    public class RenderingJobRequest : BaseRequest
    {
        public string image { get; set; }

        public string prompt { get; set; }

        public double prompt_importance { get; set; }

        public double similarity_to_original { get; set; }

        public int width { get; set; }

        public int height { get; set; }

        public string seed { get; set; }

        public string negative_prompt { get; set; }

        public int image_quality { get; set; }
    }
}

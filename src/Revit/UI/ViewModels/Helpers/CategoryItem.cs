/*
 * Holds the style presets offered as categories. BuildCategories returns a map from display names
 * to comma-separated phrases, and each CategoryItem pairs one name with its phrase. Names take the
 * form "Group/Style", and Category groups items by the part before the first slash. A bare name
 * such as "Architecture" therefore falls in the same group as its slashed styles. Each call builds
 * a new dictionary, so a caller can change its copy without affecting others.
 */
using System.Collections.Generic;

namespace Alravio.Revit.UI.ViewModels.Helpers
{
    /// <summary>
    /// A name/value pair for one entry. The constructor stores both as given, and Category is
    /// computed on each read, so changing Name later also changes the group.
    /// </summary>
    public class CategoryItem : ViewModel
    {
        /// <summary>
        /// Display key in "Group/Style" form or a bare group name. It must not be null, since
        /// Category calls Split on it. Only the text before the first "/" counts: "A/B/C" groups
        /// under "A", and "/B" under an empty group.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// The phrase text mapped to Name, such as "Snow, ((Heavy Snow))" for "Generic/Snow". It
        /// may be empty, as for "Generic/None".
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// The group the item shows under: the name's part before "/" ("Architecture/Gothic" gives
        /// "Architecture"), or the whole name when it has none.
        /// </summary>
        public string Category => Name.Split('/')[0];

        /// <summary>
        /// No checks: null or empty arguments are stored as they are, and nothing ties value to the
        /// dictionary entry for name.
        /// </summary>
        public CategoryItem(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        /// <summary>
        /// Keys must stay unique. The collection initializer calls Add for each pair, and a
        /// repeated key throws ArgumentException when this method runs, not at compile time.
        /// Lookups use the default string comparer, so they are case-sensitive.
        /// </summary>
        public static Dictionary<string, string> BuildCategories()
        {
            // The group is set by the name, not the position. "Interior Design" comes near the
            // end, yet it joins the "Interior Design/..." items listed earlier. "Generic/None"
            // maps to an empty string, so it carries no phrases. Most Architecture styles share a
            // "(architecture), Mid century modern, ..., Design, Building Design" frame, with only
            // the middle term changing, for example "(Gothic style)".
            return new Dictionary<string, string>
            {
                {
                    "Generic/None",
                    ""
                },
                {
                    "Generic/Nature",
                    "((Nature)), forest, plants"
                },
                {
                    "Generic/Snow",
                    "Snow, ((Heavy Snow))"
                },
                {
                    "Nature",
                    "(Nature), Forest, vegetation, trees, landscape, rocks, river, mountains"
                },
                {
                    "Architecture",
                    "(Architecture), Design, Building Design"
                },
                {
                    "Architecture/Ancient Roman",
                    "(architecture), Mid century modern, (Ancient Roman), Design, Building Design"
                },
                {
                    "Architecture/Brutalist",
                    "(architecture), Mid century modern, (Brutalist style), Design, Building Design"
                },
                {
                    "Architecture/Chinese",
                    "(architecture), Mid century modern, (Chinese style), Design, Building Design"
                },
                {
                    "Architecture/Gothic",
                    "(architecture), Mid century modern, (Gothic style), Design, Building Design"
                },
                {
                    "Architecture/Industrial",
                    "(architecture), Mid century modern, (Industrial style), Design, Building Design"
                },
                {
                    "Architecture/Minimalist",
                    "(architecture), Mid century modern, (Minimalist style), Design, Building Design"
                },
                {
                    "Architecture/Modern",
                    "(architecture), Mid century modern, Design, Building Design"
                },
                {
                    "Architecture/Business",
                    "(architecture), Mid century modern, (retail), office building, Design, Building Design"
                },
                {
                    "Architecture/Educational",
                    "(architecture), Mid century modern, (Educational), Design, Building Design"
                },
                {
                    "Architecture/Institutional",
                    "(architecture), Mid century modern, (Institutional), Design, Building Design"
                },
                {
                    "Architecture/Mixed Used",
                    "(architecture), Mid century modern, (Mixed Used Building),Design, Building Design"
                },
                {
                    "Architecture/Residential",
                    "(architecture), Mid century modern, (residential), Design, Building Design"
                },
                {
                    "Architecture/Skyscraper",
                    "(architecture), Mid century modern, (Skyscraper), Design, Building Design"
                },
                {
                    "Architecture/Storage",
                    "(architecture), Mid century modern, (Storage architecture), Design, Building Design"
                },
                {
                    "Architecture/Lego",
                    "(architecture), (Lego architecture), Mid century modern, Design, Building Design"
                },
                {
                    "Interior Design/Chinese",
                    "(Interior Design), Mid century modern, Chinese interior design"
                },
                {
                    "Interior Design/Classical",
                    "(Interior Design), Mid century modern, Classical interior design"
                },
                {
                    "Interior Design/Industrial",
                    "(Interior Design), Mid century modern, Industrial interior design"
                },
                {
                    "Interior Design/Minimalist",
                    "(Interior Design), Mid century modern, Minimalist interior design"
                },
                {
                    "Interior Design/Educational",
                    "(Interior Design), Mid century modern, Educational interior design"
                },
                {
                    "Interior Design/Hospitality",
                    "(Interior Design), Mid century modern, Hospitality interior design"
                },
                {
                    "Interior Design/Institutional",
                    "(Interior Design), Mid century modern, Institutional interior design"
                },
                {
                    "Interior Design/Residential",
                    "(Interior Design), Mid century modern, Residential interior design"
                },
                {
                    "Interior Design/Restaurant",
                    "(Interior Design), Mid century modern, Restaurant interior design"
                },
                {
                    "Interior Design/Retail",
                    "(Interior Design), Mid century modern, Retail interior design"
                },
                {
                    "Interior Design/Workplace",
                    "(Interior Design), Mid century modern, Workplace interior design"
                },
                {
                    "Landscape Architecture",
                    "(Landscape Architecture), vegetation, trees, landscape, rocks"
                },
                {
                    "Landscape Architecture/Minimalistic",
                    "minimalistic, (Landscape Architecture), vegetation, trees, landscape, rocks"
                },
                {
                    "Landscape Architecture/Modern",
                    "modern, (Landscape Architecture), vegetation, trees, landscape, rocks"
                },
                {
                    "Landscape Architecture/Parks & Recreation",
                    "park with trees, (Landscape Architecture), vegetation, trees, landscape, rocks"
                },
                {
                    "Landscape Architecture/Urban Design",
                    "urban design, (Landscape Architecture), vegetation, trees, landscape, rocks"
                },
                {
                    "Landscape Architecture/Garden",
                    "garden, (Landscape Architecture), vegetation, trees, landscape, rocks"
                },
                {
                    "Construction",
                    "(Construction), engineering"
                },
                {
                    "Interior Design",
                    "(Interior Design), building interior, Design"
                },
                {
                    "Industrial Design",
                    "(Industrial Design), Design"
                }
            };
        }
    }
}

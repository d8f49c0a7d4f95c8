/*
 * Saves a UIRenderLocalization component as three properties: its Image and SpriteRenderer links,
 * stored as references to other Unity objects, and SwitchDatas, a list of SwitchRenderData.
 * Reading resolves the references through the Image and SpriteRenderer ES3 types, replaces the
 * list, and skips any other stored name.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("ImageRender", "spriteRenderer", "SwitchDatas")]
    public class ES3UserType_UIRenderLocalization : ES3ComponentType
    {
        public static ES3Type Instance;

        public ES3UserType_UIRenderLocalization() : base(typeof(UIRenderLocalization))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteComponent(object obj, ES3Writer writer)
        {
            var instance = (UIRenderLocalization)obj;

            // Stored by reference, so the data holds a link to the renderer rather than a copy of
            // its contents.
            writer.WritePropertyByRef("ImageRender", instance.ImageRender);
            writer.WritePropertyByRef("spriteRenderer", instance.spriteRenderer);
            writer.WriteProperty("SwitchDatas", instance.SwitchDatas, ES3TypeMgr.GetES3Type(typeof(List<SwitchRenderData>)));
        }

        protected override void ReadComponent<T>(ES3Reader reader, object obj)
        {
            var instance = (UIRenderLocalization)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "ImageRender":
                        instance.ImageRender = reader.Read<UnityEngine.UI.Image>(ES3Type_Image.Instance);
                        break;
                    case "spriteRenderer":
                        // No Instance field is used for SpriteRenderer, so its ES3Type is looked
                        // up by type on each read.
                        instance.spriteRenderer = reader.Read<UnityEngine.SpriteRenderer>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(UnityEngine.SpriteRenderer)));
                        break;
                    case "SwitchDatas":
                        // The stored list replaces the component's list as a whole rather than
                        // being merged into it.
                        instance.SwitchDatas = reader.Read<List<SwitchRenderData>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }
    }

    public class ES3UserType_UIRenderLocalizationArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_UIRenderLocalizationArray() : base(typeof(UIRenderLocalization[]), ES3UserType_UIRenderLocalization.Instance)
        {
            Instance = this;
        }
    }
}

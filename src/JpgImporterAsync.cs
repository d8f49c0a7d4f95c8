/*
 * Imports .jpg files as Texture2D assets by copying them through CreatorHelper.ImportAsset. A
 * non-empty extraPath places the file under a Resources subfolder that is created if missing.
 */
using System.Threading.Tasks;
using System.IO;
using Battlehub.RTEditor;
using Battlehub.RTSL.Interface;

public class JpgImporterAsync : ProjectFileImporterAsync
{
    public override string FileExt => ".jpg";
    public override string IconPath => "Importers/Jpg";

    /// <summary>
    /// int.MinValue is the lowest value an int can hold, so this importer has the lowest possible
    /// priority number.
    /// </summary>
    public override int Priority => int.MinValue;
    public override System.Type TargetType => typeof(UnityEngine.Texture2D);

    //覆盖导入
    public override async Task ImportAsync(string filePath, string targetPath, IProjectAsync project, System.Threading.CancellationToken cancelToken, string extraPath)
    {
        if (!string.IsNullOrEmpty(extraPath))
        {
            string path = CreatorHelper.AssetsPath + "\\Resources\\" + extraPath;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            targetPath = path + "\\" + targetPath + FileExt;
        }
        await CreatorHelper.ImportAsset(targetPath, filePath);
    }

}

/*
 * Imports .mp3 files as AudioClip assets by passing the source file to CreatorHelper.ImportAsset.
 * If extraPath is empty, targetPath is used as given.
 */
using System.IO;
using Battlehub.RTEditor;

public class Creator_Mp3Importer : ProjectFileImporterAsync
{
    public override string FileExt => ".mp3";

    public override string IconPath => "RTE/PreviewData/previewIcon_audio";

    public override System.Type TargetType => typeof(UnityEngine.AudioClip);

    public override async System.Threading.Tasks.Task ImportAsync(string filePath, string targetPath, Battlehub.RTSL.Interface.IProjectAsync project, System.Threading.CancellationToken cancelToken, string extraPath)
    {
        if (!string.IsNullOrEmpty(extraPath))
        {
            string path = CreatorHelper.AssetsPath + "\\Resources\\" + extraPath;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // With extraPath "Sfx" and targetPath "Hit", the target becomes
            // AssetsPath\Resources\Sfx\Hit.mp3, and the folder is created first if it is absent.
            targetPath = path + "\\" + targetPath + FileExt;
        }
        await CreatorHelper.ImportAsset(targetPath, filePath);
    }
}

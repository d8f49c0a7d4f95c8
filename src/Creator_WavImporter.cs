/*
 * Imports .wav files as AudioClip assets through CreatorHelper.ImportAsset. Without an extraPath,
 * targetPath is used unchanged.
 */
using System.IO;
using Battlehub.RTEditor;

public class Creator_WavImporter : ProjectFileImporterAsync
{
    public override string FileExt => ".wav";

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
            // With extraPath "Voice" and targetPath "Line1", the target becomes
            // AssetsPath\Resources\Voice\Line1.wav, and the folder is created beforehand if
            // needed.
            targetPath = path + "\\" + targetPath + FileExt;
        }
        await CreatorHelper.ImportAsset(targetPath, filePath);
    }
}

/*
 * Imports .txt files by reading them as UTF-8 into a new RuntimeTextAsset and saving it into the
 * project at targetPath with a preview icon. The second ImportAsync overload does the save while
 * holding the project lock. It rethrows any failure as a FileImporterException that keeps the
 * original exception as its inner exception.
 */
using System.IO;
using System.Text;
using Battlehub.RTEditor;
using Battlehub.RTSL.Interface;
using UnityEngine;

public class Creator_TextImporter : ProjectFileImporterAsync
{
    public override string FileExt => ".txt";

    public override string IconPath => "Importers/Obj";

    public override System.Type TargetType => typeof(RuntimeTextAsset);

    public override async System.Threading.Tasks.Task ImportAsync(string filePath, string targetPath, IProjectAsync project, System.Threading.CancellationToken cancelToken, string extraPath)
    {

        string text = File.ReadAllText(filePath, Encoding.UTF8);
        RuntimeTextAsset mtlFile = ScriptableObject.CreateInstance<RuntimeTextAsset>();
        mtlFile.Text = text;
        await ImportAsync(mtlFile, targetPath, project);
    }

    public async System.Threading.Tasks.Task ImportAsync(RuntimeTextAsset file, string targetPath, IProjectAsync project)
    {
        try
        {
            // The using block releases the project lock even when SaveAsync throws.
            using (await project.LockAsync())
            {
                await project.SaveAsync(targetPath, file, CreatorHelper.GetPreviewData("PreviewIcon_2"));
            }
        }
        catch (System.Exception e)
        {
            throw new FileImporterException(e.Message, e);
        }
    }


}

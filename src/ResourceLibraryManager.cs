/*
 * Wraps a single ResourceLibraryData as a singleton and forwards each call to it. Initialize
 * installs the data and Uninitialize uninstalls it, the extra-library loaders await the data's own
 * loaders, and GetRes passes the reference, callback and texture flag straight through.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;

using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 游戏资源管理
/// 1.只管理资源的读取
/// 2.资源包的导入
/// </summary>
public class ResourceLibraryManager : Singleton<ResourceLibraryManager>
{
	public ResourceLibraryData Data = new ResourceLibraryData();

	protected override void Initialize()
	{
		//初始化配置
		Data.Install();
	}

	protected override void Uninitialize()
	{
		Data.Unstall();
	}
	


	/// <summary>
	/// 加载额外库资源
	/// </summary>
	public async Task LoadExtraUGCReference()
	{
		await Data.LoadExtraUGCReference();
		
	}

	/// <summary>
	/// 加载额外库资源
	/// </summary>
	public async Task LoadExtraRTEReference()
	{
		await Data.LoadRTEReference();
	}
	/// <summary>
	/// 加载额外库资源
	/// </summary>
	public async Task LoadAllExtraReference()
	{
		// Awaits the UGC library before the RTE library, so the two loads run one after the other.
		await LoadExtraUGCReference();
		await LoadExtraRTEReference();
	}

	/// <summary>
	/// 给定Key获得资源
	/// </summary>
	/// <returns></returns>
	public async Task GetRes(BaseResourceReference reference,UnityAction<object>OnGet,bool isTexture=false)
	{
		await Data.GetRes(reference,OnGet,isTexture);
	}
}

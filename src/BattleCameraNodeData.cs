/*
 * Holds a battle scene's Cinemachine cameras and target groups and adjusts them at run time.
 * SetNoise and ChangeParam change only the LookAll and LookControlRole cameras. Each adds a basic
 * multi-channel Perlin noise stage to a camera that has none. SetNoise swaps or removes the noise
 * profile, and ChangeParam sets the amplitude and frequency gains. EditorSetCameraPrew points the
 * LookAll target group's first two members at two given transforms.
 */
using Cinemachine;
using UnityEngine;

public class BattleCameraNodeData : MOD_MonoBehaviour
{
    public CinemachineVirtualCamera LookAll;
    public CinemachineVirtualCamera LookSelectTarget;
    public CinemachineVirtualCamera LookControlRole;
    public CinemachineVirtualCamera LookSelectSkillRole;
    public CinemachineTargetGroup TargetGroup_LookAll;
    public CinemachineTargetGroup TargetGroup_LookControl;

    public void SetNoise(NoiseSettings profile)
    {
        foreach (CinemachineVirtualCamera vircam in new CinemachineVirtualCamera[] { LookAll, LookControlRole })
        {
            // 获取噪音组件
            var noise = vircam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();

            // 移除噪音
            if (profile == null)
            {
                // A null profile removes the whole noise stage rather than keeping one with no
                // profile, and continue skips the assignment below.
                vircam.DestroyCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
                continue;   
            }
            else
            {
                if (noise == null)
                {
                    // 获取不到，则进行添加
                    noise = vircam.AddCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
                }
            }

            // 设置噪音类型
            noise.m_NoiseProfile = profile;
        }
      
    }

    public void ChangeParam(float amplitude, float frequency)
    {
        foreach (CinemachineVirtualCamera vircam in new CinemachineVirtualCamera[] { LookAll, LookControlRole })
        {
            // 获取噪音组件
            var noise = vircam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();

            if (noise == null)
            {
                // 获取不到，则进行添加
                noise = vircam.AddCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
            }

            // 设置噪音的振幅与频率
            noise.m_AmplitudeGain = amplitude;
            noise.m_FrequencyGain = frequency;

        }
    }


    public void EditorSetCameraPrew(Transform node1, Transform node2)
    {
        if(TargetGroup_LookAll == null)
        {
            Debug.Log("不存在相机查看组设置，无法进行视角预览");
            return;
        }

        // Expects m_Targets to already hold at least two entries, and replaces only their target
        // transforms while weights and radii stay as they were.
        TargetGroup_LookAll.m_Targets[0].target = node1;
        TargetGroup_LookAll.m_Targets[1].target = node2;

    }
}

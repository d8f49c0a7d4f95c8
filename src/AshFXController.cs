/*
 * Dissolves a role's sprite into ash particles. Active swaps the sprite's material for a loaded
 * ash material and silences the particle emitter. After that, each Update raises a dissolve value
 * from 0 by 0.5 per second, writes it to the shader, and sets the emission rate from it. Active
 * must run first, because it sets the inherited _isActive flag and the role fields.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;


public class AshFXController : BaseShaderComponent
{
    private Material _material;
    private ParticleSystem.EmissionModule _emission;
    private int _disolveId;
    private int _blackLightMul;
    private float _currentValue;

    public override void Active(RoleModel role)
    {
        // The base call must come first: it saves the sprite's current material in _lastMaterial
        // before the assignment below replaces it, so UnActive can restore it.
        base.Active(role);
        _material = _roleModel.SpriteRender.material = GameHelper.LoadRes<Material>("Effect/FX/AshFX/AshMat");
        _disolveId = Shader.PropertyToID("_Disolve");
        _blackLightMul = Shader.PropertyToID("_BlackLightMul");
        _material.SetFloat(_disolveId, 1);
        _material.SetFloat(_blackLightMul, 5);
        _emission = GetComponent<ParticleSystem>().emission;
        _emission.rateOverTime = 0;
        _currentValue = 0;
    }

    public void Update()
    {
        if (!_isActive)
        {
            return;
        }

        // The value passes 1 after about two seconds, and from then on Update changes nothing.
        if (_currentValue <= 1)
        {
            _currentValue += Time.deltaTime * 0.5f;
            _material.SetFloat(_disolveId, _currentValue);

            // Emission rises, then falls, then stops. At 0.1 the rate is (int)(0.1*20) = 2. At 0.5
            // it is (int)(0.4*80) = 32. Above 0.9 it is 0. At 0.2 the rate jumps from about 3 to
            // 56.
            if (_currentValue > 0.9f)
            {
                _emission.rateOverTime = 0;
            }
            else if (_currentValue < 0.2f)
            {
                _emission.rateOverTime = (int)(_currentValue * 20);
            }
            else
            {
                _emission.rateOverTime = (int)((0.9f - _currentValue) * 80f);
            }
        }
    }
}

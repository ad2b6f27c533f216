using Entitas;
using UnityEngine;

namespace Code.Systems.Render
{
    /// <summary>
    /// Feeds the per-frame global shader values: the time that drives the animated materials.
    /// </summary>
    public class UpdateGlobalShaderUniforms : IExecuteSystem
    {
        public void Execute()
        {
            Shader.SetGlobalFloat("_GameTime", Time.time);
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace Renvonor
{
    /// <summary>
    /// The vehicle on show in the tank scene: setTank stands the named tank model on this node,
    /// setHelicopter hangs the named helicopter above it. Either takes the place of the model shown
    /// before; then onLoadEnd runs.
    /// </summary>
    public class TankSceneChangeTank : MonoBehaviour
    {
        // 直升机悬停的高度
        private const float helicopterHeight = 1.5f;

        public List<EventDelegate> onLoadEnd = new List<EventDelegate>();

        private GameObject _model;

        public void setTank(string vehicleName)
        {
            changeModel(vehicleName, 0f);
        }

        public void setHelicopter(string vehicleName)
        {
            changeModel(vehicleName, helicopterHeight);
        }

        private void changeModel(string vehicleName, float height)
        {
            if (_model != null)
            {
                Destroy(_model);
            }
            _model = Race.PrefabPool.GetInstance().GetPrefabCloneNoChange("Unit/Prefab/" + vehicleName);
            _model.transform.parent = transform;
            _model.transform.localPosition = new Vector3(0, height, 0);
            _model.transform.localRotation = Quaternion.identity;
            _model.name = "Model";
            Race.Utilities.SetLayer(_model, LayerMask.NameToLayer("Tank"), true);
            EventDelegate.Execute(onLoadEnd);
        }
    }
}

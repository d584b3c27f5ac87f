// Stand-in for the OpenInstall SDK (io.openinstall.unity): the install's channel code and bind data come
// from Assets/OpenInstall.json; registrations and effect points are recorded in Reports.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace io.openinstall.unity
{
    public class OpenInstallData
    {
        public string channelCode;
        public string bindData;
    }

    public class OpenInstall : MonoBehaviour
    {
        public delegate void OpenInstallDelegate(OpenInstallData data);

        /// <summary>ReportRegister and ReportEffectPoint calls, in order.</summary>
        public readonly List<string> Reports = new List<string>();
        internal OpenInstallDelegate wakeupHandler;

        /// <summary>Answers on the next frame with the install data of the setting.</summary>
        public void GetInstall(int timeoutSeconds, OpenInstallDelegate callback)
        {
            StartCoroutine(Answer(callback));
        }

        IEnumerator Answer(OpenInstallDelegate callback)
        {
            yield return null;
            var json = File.ReadAllText(Application.dataPath + "/OpenInstall.json");
            callback(JsonSerializer.Deserialize<OpenInstallData>(json, new JsonSerializerOptions { IncludeFields = true }));
        }

        /// <summary>Kept for a wake-up from a link; nothing opens the game through one here.</summary>
        public void RegisterWakeupHandler(OpenInstallDelegate handler) { wakeupHandler = handler; }
        public void ReportRegister() { Reports.Add("register"); }
        public void ReportEffectPoint(string pointId, int pointValue) { Reports.Add(pointId + " " + pointValue); }
    }
}

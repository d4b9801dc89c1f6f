// Stand-in for the "Percent" cross-promotion SDK: loads its remote "extra data" from the local JSON file named by CROSSPROMOTION_DATA.
using System;
using System.Collections;
using System.IO;
using Boomlagoon.JSON;
using UnityEngine;

namespace Percent
{
    public class CrossPromotion : MonoBehaviour
    {
        public delegate void OnLoadDataDelegate(bool isSuccess);

        public static CrossPromotion instance;
        public static JSONObject ExtraData;
        public OnLoadDataDelegate onLoadData;

        void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        void Start()
        {
            StartCoroutine(LoadData());
        }

        IEnumerator LoadData()
        {
            // Stands in for the network fetch.
            yield return new WaitForSecondsRealtime(0.5f);
            ExtraData = null;
            string path = Environment.GetEnvironmentVariable("CROSSPROMOTION_DATA");
            try
            {
                if (!string.IsNullOrEmpty(path)) ExtraData = JSONObject.Parse(File.ReadAllText(path));
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            if (onLoadData != null) onLoadData(ExtraData != null);
        }

        public static void showPrivacyWindow(bool isShow = false)
        {
            Debug.Log("CrossPromotion: would show the privacy window (" + isShow + ")");
        }

        public static void addShowAdsToQueue()
        {
            Debug.Log("CrossPromotion: would queue a cross-promotion ad");
        }
    }
}

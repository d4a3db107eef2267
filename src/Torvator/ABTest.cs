/*
 * Wraps a native Android object, fetched once in the constructor through two chained static calls
 * on the core object, and forwards experiment and parameter queries to it by Java method name.
 */
using System.Collections;
using UnityEngine;

namespace Torvator
{
    public class ABTest
    {
        public ABTest()
        {
            mABTestManager = UBase.getNativeCore().CallStatic<AndroidJavaObject>("modules").CallStatic<AndroidJavaObject>("ezalter");
        }

        public bool BelongsToExperiment(string experimentName)
        {
            // Each call is a JNI invocation by method name, so a renamed Java method or one with a
            // changed signature fails only at run time.
            return mABTestManager.Call<bool>("belongsToExperiment", experimentName);
        }

        public string GetExperimentMark()
        {
            return mABTestManager.Call<string>("getExperimentMark");
        }

        public bool GetParamBoolValue(string paramName, bool defaultValue)
        {
            // The default value is passed across with the name; the Java side returns the result.
            return mABTestManager.Call<bool>("getParamBoolValue", paramName, defaultValue);
        }

        public string GetParamStringValue(string paramName, string defaultValue)
        {
            return mABTestManager.Call<string>("getParamStringValue", paramName, defaultValue);
        }

        public void TriggerDiversion(string diversion)
        {
            mABTestManager.Call("triggerDiversion", diversion);
        }

        public void LoadConfigurationWithDefaultParams (IDictionary values) {
            
        }

        private AndroidJavaObject mABTestManager;
    }
}

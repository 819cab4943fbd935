/*
 * Holds the analytics app ID and channel ID read from JSON text; ReadConfig stores the result of
 * the static Load in Config, which stays null until ReadConfig is called.
 */
using UnityEngine;
using Norriria.MiBoSDK;
namespace com.norriria.gameworks
{
    public class QTDConfig
    {
        [System.Serializable]
        public class QConfigFile
        {
            public string AnalyticsAppID;
            public string AnalyticsChannelID;
        }

        /// <summary>
        /// 配置文件内部实例化的变量
        /// </summary>
        public QConfigFile Config;

        /// <summary>
        /// 构建函数
        /// </summary>
        public QTDConfig()
        {
        }

        /// <summary>
        /// 读取JSON文本形式的配置文件并加载
        /// </summary>
        /// <param name="json"></param>
        public void ReadConfig(string json)
        {
            Config = Load(json);
        }

        /// <summary>
        /// 从JSON文本加载配置文件
        /// </summary>
        /// <param name="json"></param>
        public static QConfigFile Load(string json)
        {
            // Only checks that both braces appear, not that the JSON is valid; text such as an
            // empty string yields a fresh QConfigFile whose two fields are null, so callers get
            // null IDs rather than an exception.
            if (json.Contains("{") && json.Contains("}"))
            {
                Debug.Log("Load QConfigFile... ok");
                return FrameworkUtils.JsonDeserialize<QConfigFile>(json);
            }
            else
            {
                Debug.Log("Load QConfigFile... failed");
                return new QConfigFile();
            }
        }
    }
}

/*
 * Defines the request-reply contract that EPDServiceClient implements. It covers heartbeat and
 * online control, named options, recipe and step start and stop per channel, and queries for
 * channel, model, wave, raw data, state and timing. None of its operations is one-way, so even the
 * void calls wait for the service to reply. The known-type attributes let the serializer handle
 * the enum, the raw-data class and the list of longs in replies.
 */
using EPInterface.Data;
using EPInterface.Datas;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace EPInterface
{
    [ServiceContract]
    [ServiceKnownType(typeof(EPDState))]
    [ServiceKnownType(typeof(CRawDataItem))]
    [ServiceKnownType(typeof(List<long>))]
    public interface IEPDService
    {
        [OperationContract]
        void SetModel(int channel, String name, String model);

        [OperationContract]
        int Heartbeat(int counter);

        [OperationContract]
        void Online();

        [OperationContract]
        void Offline();

        [OperationContract]
        bool IsOnline();

        [OperationContract]
        void SetOption(string name, string value);

        [OperationContract]
        string GetOption(string name);

        [OperationContract]
        void RecipeStart(int channel, String name); // 启动全局和平均首相

        [OperationContract]
        void RecipeStop(int channel); // 结束全局和平均首相                        

        [OperationContract]
        void Start(int channel, int idx, String name, String model); // 启动首相采集

        /// <summary>
        /// Takes the same channel, idx and name as Start but sends a full EPDConfig instead of a
        /// model string, so every EPDColumn is serialized with the call.
        /// </summary>
        [OperationContract]
        void StartByConfig(int channel, int idx, String name, EPDConfig config); // 启动首相采集


        [OperationContract]
        void Stop(int channel); // 结束首相采集

        [OperationContract]
        void Pause(int channel);

        [OperationContract]
        void Resume(int channel);

        [OperationContract]
        int QueryChannels(); // 查询连接的设备数量

        [OperationContract]
        List<string> QueryChannelNames();

        [OperationContract]
        string QueryChannelName(int channel);

        [OperationContract]
        Tuple<String, String> QueryModel(int channel); // 获取当前首相名和模型

        [OperationContract]
        double[] QueryWave(int channel); // 获取波长数据

        [OperationContract]
        CRawDataItem QueryData(int channel); // 获取原始采集数据

        [OperationContract]
        EPDState QueryState(int channel);

        [OperationContract]
        bool QueryRecordState(int channel);

        [OperationContract]
        long QueryRecipeTime(int channel);

        [OperationContract]
        List<long> QueryStepTime(int channel);

        [OperationContract]
        List<string> QueryConfigList();
    }
}

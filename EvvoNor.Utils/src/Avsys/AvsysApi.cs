/*
 * Wraps a device's HTTP menu endpoint as typed calls. Each public method pairs a remote method
 * name with a payload and hands it to the generic Request, which passes it to the string Request
 * for the POST. The generic Request then deserializes the JSON reply into a ResultParamsBase
 * subtype and throws unless its result is "TRUE". The only shared state is the endpoint URL built
 * once in the constructor. Query methods return the reply's dlg_data list, and the other methods
 * either return true or throw.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EvvoNor.Utils.HTTPHelper;
using log4net;
using Newtonsoft.Json;

namespace EvvoNor.Utils.Avsys
{
    public class AvsysApi
    {
        string mUrl;
        string mIp;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public AvsysApi(string ip)
        {
            mIp = ip;
            // The ip is concatenated unchanged, so it may carry a host:port form; it is not
            // checked before use.
            mUrl = "http://" + ip + "/cgi_bin/ws_client_menu.cgi";
          
     

        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private T Request<T>(string method, object data = null, int timeout = 2) where T : ResultParamsBase
        {

            // Timeout is passed through to the request's ContentTime; callers use the default of
            // 2, and AddDevicesData uses 8.
            var res = Request(method, data, timeout);
            var txre = JsonConvert.DeserializeObject<T>(res);
            // The comparison is exact and case-sensitive, so "true" or a missing result also
            // throws, carrying the server's error text.
            if (txre.result != "TRUE")
                throw new Exception(txre.error);
            return txre;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private string Request(string method, object data = null, int timeout = 2)
        {
            var client1 = new HTTPClient();
            var httprequest = new HTTPRequest
            {
                MethodType = MethodType.POST,
                ContentTime = timeout,
                HaveRespose = true
            };
            // Each call is sent as form fields: a fixed cmd, the remote method name, and the
            // payload as JSON text.
            httprequest.ContentParams.Add("cmd", "POST_DATA");
            httprequest.ContentParams.Add("method", method);
            // A null payload becomes an empty string, whereas the callers' new { } payloads
            // serialize to "{}".
            httprequest.ContentParams.Add("data", data == null ? "" : JsonConvert.SerializeObject(data));
            httprequest.AttachUrl = mUrl;
            HTTPResponse httpresponse = client1.Send(httprequest);
            return httpresponse.BodyContent;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool AddDevicesData(List<DeviceDataAvsys> deviceData)
        {
            

            // The InsertCount reply is discarded; failure only surfaces as the exception from
            // Request, so true is the sole return value.
            Request<InsertCount>("add_devices_data", deviceData,8);
            return true;
        }

        /// <summary>
        /// 添加拼接屏
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool AddSpliceWallData(SpliceWallAvsys wallData)
        {
            Request<InsertCount>("add_splice_wall_data", wallData);
            return true;
           
        }
        /// <summary>
        /// 修改拼接墙
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool SetSpliceWallData(SpliceWallAvsys wallData)
        {
          

            // Set and clear calls deserialize into Result, while add calls use InsertCount; only
            // the result and error fields are read here either way.
            Request<Result>("set_splice_wall_data", wallData);
            return true;
        }

        /// <summary>
        /// 清除设备
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool ClearDeviceData()
        {
            

            // An empty anonymous object is sent so the data field holds "{}" rather than an empty
            // string.
            Request<Result>("clear_device_data", new { });
           return true;
        }

    

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool AddSignal(SignalAvsys signal)
        {

          

            Request<InsertCount>("add_signal", signal);
            return true;
        }

        /// <summary>
        /// 获取信号信息
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public List<SignalInfoAvsys> GetSignalsInfo()
        {
         
            var ret = Request<SelectArrayResult<SignalInfoAvsys>>("get_signals_info", new { });
            // The list is returned as deserialized, with no copy or filtering.
            var data = ret.dlg_data;
            return data;
        }
        /// <summary>
        /// 获取群组详情
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public List<GroupInfoAvsys> GetSignalGroups()
        {
            
            var ret = Request<SelectArrayResult<GroupInfoAvsys>>("get_signal_groups_info", new { });
            var data = ret.dlg_data;
            return data;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool SetGroupSignals(string signalToken, string groupToken)
        {
            var group = new
            {
                group_token = groupToken,
                signal_token = new[] { signalToken }
            };
            
            Request<Result>("set_signal_groups_signals", group);
            return true;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool AddSignalGroup(string description, string parentToken = "aaaaa")
        {
            var item = new
            {
                group_description = description,
                parent_token = parentToken
            };
            

            Request<InsertCount>("add_signal_group", item);
            return true;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public bool DeleteSignal(string token)
        {
            var item = new
            {
                signal_token= token,
              
            };
            

            Request<Result>("del_signal", item);
            return true;
        }
      
        //获取拼接墙
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public List<SpliceWallAvsys> GetAllSpliceWalls()
        {
                // Splice walls are listed through "select_ws_data", unlike the get_ names used for
                // signals and groups.
                var ret = Request<SelectArrayResult<SpliceWallAvsys>>("select_ws_data", new { });
                var res = ret.dlg_data;
                return res;
        }
  
    }
  
}

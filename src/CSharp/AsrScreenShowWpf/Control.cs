/*
 * Wraps one websocket-sharp client to the caption display and speaks a small JSON protocol: every
 * outgoing message carries an InstructCode as a string under "code", and incoming messages are
 * checked for the page-down ReplyCode. IsOpen follows the open and close events and raises
 * ConnectStatusChange when it flips; sends are dropped while it is false. Each successful open
 * first clears the remote screen.
 */
using AsrScreenShowWpf.Model;
using MyLog.Log4;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using WebSocketSharp;

namespace AsrScreenShowWpf
{
    public class Control
    {
        private WebSocketSharp.WebSocket ws;
        public event EventHandler PageDown;
        public event EventHandler ConnectStatusChange;

        private volatile bool isOpen;
        /// <summary>
        /// The event fires before the field changes, so a handler reading IsOpen still sees the old
        /// value; the new value travels as the sender.
        /// </summary>
        public bool IsOpen
        {
            get { return isOpen; }
            set
            {
                if (isOpen != value)
                {
                    if (ConnectStatusChange != null)
                    {
                        ConnectStatusChange(value, new EventArgs());
                    }
                }
                isOpen = value;
            }
        }



        public Control(string wsUrl)
        {
            ws = new WebSocket(wsUrl);
            ws.OnOpen += ws_OnOpen;
            ws.OnError += ws_OnError;
            ws.OnClose += ws_OnClose;
            ws.OnMessage += ws_OnMessage;
            IsOpen = false;
        }

        void ws_OnMessage(object sender, MessageEventArgs e)
        {
            string data = e.Data;
            JObject jObject = JObject.Parse(data);
            string code = jObject["code"].ToString();
            // Codes are compared as text, so 2001 sent as a number or as the string "2001" both
            // match.
            if (((int)ReplyCode.PageDown).ToString() == code)
            {
                if (PageDown != null)
                {
                    PageDown(this, new EventArgs());
                }
            }

        }

        void ws_OnClose(object sender, CloseEventArgs e)
        {
            Log.Warn("与字幕显示端，断开连接", e.ToString());
            IsOpen = false;
        }

        void ws_OnError(object sender, ErrorEventArgs e)
        {
            Log.Warn("与字幕显示端，连接错误", e.ToString());
        }

        void ws_OnOpen(object sender, EventArgs e)
        {
            // IsOpen is set first because SendClearScreen sends nothing while it is false.
            IsOpen = true;
            SendClearScreen();
        }

        public void Connect()
        {
            if (ws.IsAlive == false)
            {
                ws.Connect();
            }
        }

        public void Close()
        {
            if (ws.IsAlive == true)
            {
                ws.Close();
            }
        }

        public void SendClearScreen()
        {
            if (IsOpen == true)
            {
                JObject jObject = new JObject();
                // Produces {"code":"1002"}.
                jObject.Add("code", ((int)InstructCode.ClearScreen).ToString());
                ws.Send(jObject.ToString());
            }

        }

        public void SendShowContent(Model.Channel channel, Model.Sentence sentence)
        {
            if (IsOpen == true)
            {
                JObject jObject = new JObject();
                jObject.Add("code", ((int)InstructCode.SendData).ToString());
                JObject data = new JObject();
                if (channel != null)
                {
                    data.Add("channel", JToken.FromObject(channel));
                }
                if (sentence != null)
                {
                    data.Add("sentence", JToken.FromObject(sentence));
                }
                // data is always present, and it is empty when both arguments are null; its
                // property names come from the models' lowercase properties, e.g.
                // {"code":"1001","data":{"sentence":{"id":…,"text":…,"isStart":…,"isEnd":…}}}.
                jObject.Add("data", data);
                ws.Send(jObject.ToString());
            }
        }





    }
}

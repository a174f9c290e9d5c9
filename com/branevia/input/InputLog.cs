/*
 * Tracks one input, which is a button name, a KeyCode or a mouse button index depending on T, and
 * turns its per-frame state into inputDown, inputHold and inputUp events. Each constructor
 * registers Update with InputLogManager. Update picks the matching Unity Input query from T's type
 * name. Each step sets state to IDLE, then handles release, then hold, then press, and finally
 * advances elapsed. Timestamps come from elapsed, and each event is wrapped as an InputLogEvent<T>
 * whose target is this log.
 */
using UnityEngine;
using com.branevia.events;
using com.branevia.manager;

namespace com.branevia.input
{
    public class InputLog<T>: EventDispatcher<InputLogEventType,InputLogEventHandler<T>>
    {
        /// <summary>
        /// Holds "String", "KeyCode" or "Int32" for the supported T; with any other type, Update
        /// does nothing.
        /// </summary>
        private string _typeName = typeof(T).Name;

        public InputLogEventType state;
        public T input;

        public float elapsed;
        private bool isDown;

        public float upTime   ;
        public float downTime ;
        public float holdTime ;
        /// <summary>
        /// Zero while the input is held, because a press sets upTime equal to downTime; for
        /// example, down at 2.0 and up at 2.5 gives 0.5.
        /// </summary>
        public float hitTime{get{return upTime-downTime;}}

        public Vector4 log {get{return new Vector4(downTime,holdTime,upTime,hitTime);}}

        public InputLog()
        {

            this.elapsed = 0;
            this.state = InputLogEventType.IDLE;
            InputLogManager.Add(Update);
        }

        public InputLog(T p_input)
        {
            this.input = p_input;
            this.elapsed = 0;
            this.state = InputLogEventType.IDLE;
            InputLogManager.Add(Update);
        }

        public void Reset(){
            elapsed = 0;
            isDown   = false;
            state = InputLogEventType.IDLE;    
        }

        /// <summary>
        /// Unlike ForceInputUp, clears the press without dispatching inputUp, and leaves hitTime at
        /// zero.
        /// </summary>
        public void Cancel()
        {
            isDown = false;
            upTime = elapsed;
            downTime = elapsed;
            holdTime = 0;
            state = InputLogEventType.IDLE;
        }

        /// <summary>
        /// Dispatches inputUp whether or not a press is active.
        /// </summary>
        public void ForceInputUp(){
            isDown = false;
            upTime = elapsed;
            Dispatch(state = InputLogEventType.inputUp);
        }

        private void UpdateKey(float p_dt)
        {
            KeyCode key = (KeyCode)(object)input;
            state = InputLogEventType.IDLE;
            // Release is handled before hold, so the release frame adds no hold time, and the
            // press is handled after hold, so the press frame adds none either.
            if(Input.GetKeyUp(key) && isDown)ForceInputUp();
            if(isDown)
            {
                holdTime += p_dt;
                Dispatch(state = InputLogEventType.inputHold);
            }
            
            if(Input.GetKeyDown(key))
            {
                downTime = elapsed;
                upTime = elapsed;
                holdTime = 0;
                isDown = true;
                Dispatch(state = InputLogEventType.inputDown);
            }
            // Advanced last, so timestamps taken this frame use the time at the start of the
            // frame.
            elapsed +=p_dt;
        }
        private void UpdateInput(float p_dt)
        {
            string key = (string)(object)input;
            state = InputLogEventType.IDLE;
            if(Input.GetButtonUp(key) && isDown)ForceInputUp();
            if(isDown)
            {
                holdTime += p_dt;
                Dispatch(state = InputLogEventType.inputHold);
            }

            if(Input.GetButtonDown(key))
            {
                downTime = elapsed;
                upTime = elapsed;
                holdTime = 0;
                
                isDown = true;
                Dispatch(state = InputLogEventType.inputDown);
            }
            elapsed +=p_dt;
        }

        private void UpdateMouse(float p_dt)
        {
            int key = (int)(object)input;
            state = InputLogEventType.IDLE;
            if(Input.GetMouseButtonUp(key) && isDown)ForceInputUp();
            if(isDown)
            {
                holdTime += p_dt;
                Dispatch(state = InputLogEventType.inputHold);
            }
            // Presses are ignored until more than one second of elapsed time has built up.
            if(Input.GetMouseButtonDown(key) && elapsed > 1f)
            {
                downTime = elapsed;
                upTime = elapsed;
                holdTime = 0;
                isDown = true;
                Dispatch(state = InputLogEventType.inputDown);
            }
            elapsed +=p_dt;
        }

        public void Update(float p_dt)
        {
                 if(_typeName == "String")UpdateInput(p_dt);
            else if(_typeName == "KeyCode")UpdateKey(p_dt);
            else if(_typeName == "Int32")UpdateMouse(p_dt);
        }

        public override string ToString()
        {
                 if( typeof(T) == typeof(string) )        return input.ToString()+"> " +log.ToString();
            else if( typeof(T) == typeof(KeyCode) )       return "Key["+input.ToString()+"]> " +log.ToString();
            else if( typeof(T) == typeof(int) )           return "Mouse["+input.ToString()+"]> " +log.ToString();
            return "";
        }
			

        /// <summary>
        /// Wraps the type and arguments in an InputLogEvent&lt;T&gt; that targets this log, then
        /// passes it to the base dispatcher.
        /// </summary>
        public override void Dispatch(InputLogEventType p_type, params object[] p_args)
        {
            var _event = new InputLogEvent<T>(p_type,p_args);
            _event.target = this;
            base.Dispatch(_event);
        }
    }

    public class InputLog : InputLog<KeyCode>
    {
    }
}

/*
 * Base classes for messages that are serialized through ApolloBufferWriter and ApolloBufferReader.
 * Encode and Decode first run a protected hook, BeforeEncode or BeforeDecode, and then the
 * subclass's WriteTo or ReadFrom on the same stream. Any exception becomes a false result.
 * ActionBufferBase uses these hooks to put an int action code ahead of every body, so reading and
 * writing happen in the same order.
 */
using System;

namespace GCloud
{
    public abstract class ApolloBufferBase
    {
        public abstract void WriteTo(ApolloBufferWriter writer);
        public abstract void ReadFrom(ApolloBufferReader reader);

        /// <summary>
        /// Builds a fresh writer, so the returned bytes hold only this message; buffer is null
        /// whenever false is returned.
        /// </summary>
        public bool Encode(out byte[] buffer)
        {
            try
            {
                ApolloBufferWriter writer = new ApolloBufferWriter();
                this.BeforeEncode(writer);
                this.WriteTo(writer);
                buffer = writer.GetBufferData();
                return true;
            }
            catch (System.Exception e)
            {
                buffer = null;
                return false;
            }
        }

        /// <summary>
        /// A null writer returns false; otherwise the caller keeps the writer and collects its
        /// data.
        /// </summary>
        public bool Encode(ApolloBufferWriter writer)
        {
            if (null == writer)
            {
                return false;
            }

            try
            {
                this.BeforeEncode(writer);
                this.WriteTo(writer);
                return true;
            }
            catch (System.Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Null data returns false without calling either hook.
        /// </summary>
        public bool Decode(byte[] data)
        {
            if (null != data)
            {
                try
                {
                    ApolloBufferReader reader = new ApolloBufferReader(data);
                    this.BeforeDecode(reader);
                    this.ReadFrom(reader);
                    return true;
                }
                catch (System.Exception e)
                {
                    return false;
                }
            }

            return false;
        }

        public bool Decode(ApolloBufferReader reader)
        {
            if (null != reader)
            {
                try
                {
                    this.BeforeDecode(reader);
                    this.ReadFrom(reader);
                    return true;
                }
                catch (System.Exception e)
                {
                    return false;
                }
            }

            return false;
        }

        protected virtual void BeforeEncode(ApolloBufferWriter writer)
        {
        }

        protected virtual void BeforeDecode(ApolloBufferReader reader)
        {
        }
    }

    public abstract class ActionBufferBase : ApolloBufferBase
    {
        /// <summary>
        /// BeforeDecode reads this back before ReadFrom runs, so after Decode it holds the code
        /// from the data, not the constructor's value.
        /// </summary>
        private int action;

        protected ActionBufferBase()
        {
        }

        protected ActionBufferBase(int action)
        {
            this.action = action;
        }

        public int Action
        {
            get { return action; }
            protected set { this.action = value; }
        }

        /// <summary>
        /// Writes the action code before the subclass's WriteTo output; BeforeDecode must read it
        /// back in the same position.
        /// </summary>
        protected override void BeforeEncode(ApolloBufferWriter writer)
        {
            writer.Write(this.Action);
        }

        protected override void BeforeDecode(ApolloBufferReader reader)
        {
            reader.Read(ref action);
        }
    }

    /// <summary>
    /// Carries only the action code, starting at 0; WriteTo and ReadFrom add nothing, so it encodes
    /// as the bare int.
    /// </summary>
    public class Action : ActionBufferBase
    {
        public Action() : base(0)
        {
        }

        public override void WriteTo(ApolloBufferWriter writer)
        {
        }

        public override void ReadFrom(ApolloBufferReader reader)
        {
        }
    }
}

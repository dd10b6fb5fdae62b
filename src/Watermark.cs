/*
 * An attribute that holds one message string, set by its constructor and read or replaced through
 * a property.
 */
using System;

namespace Aspose.Obfuscator
{
    public class Watermark : System.Attribute
    {
        private System.String mymessage;

        public Watermark(System.String message)
        {
            this.mymessage = message;
        }
        public virtual System.String Message
        {
            get
            {
                return this.mymessage;
            }
            // Lets the message change after construction.
            set
            {
                this.mymessage = value;
            }
        }
    }
}

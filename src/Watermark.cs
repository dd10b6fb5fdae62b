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
                System.String result = this.mymessage;
                return result;
            }
            set
            {
                this.mymessage = value;
            }
        }
    }
}

/*
 * Attribute that carries one Description string, set by name wherever the attribute is applied.
 */
using System;

namespace Utility.CustomAttribytes {
    public class ErrorDescAttribute : Attribute {

        private String m_Description;

        public String Description {
            get { return m_Description; }
            set {m_Description=value;}
        }
    }
}

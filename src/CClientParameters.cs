using System;

namespace WindowsFormsApplication1
{
    class CClientParameters
    {

        public String cliName_parameter;

        public CClientParameters()
        {

        }
    }
}

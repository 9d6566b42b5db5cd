/*
 * Declares a worker contract: a run with arguments, a startup run and a close step.
 */
using System;

using NXOpen;
using NXOpen.UF;
using log4net;

namespace Welnevik
{
   internal interface INXDllWorker
	{
      void Run(String[] args);
      void RunStartup();
      void Close();
    }
}

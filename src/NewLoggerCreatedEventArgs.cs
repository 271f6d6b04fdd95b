/*
 * Carries the logger that LoggingManager has just created and cached to NewLoggerCreated handlers,
 * whose sender is always null.
 */
using System;
using TigerSwLoadUtils.Logging.Interfaces;

namespace TigerSwLoadUtils
{
    namespace Logging
    {
        namespace Helpers
        {
            public class NewLoggerCreatedEventArgs : EventArgs
            {
                public NewLoggerCreatedEventArgs(ILogger logger)
                {
                    this.Logger = logger;
                }

                public ILogger Logger { get; private set; }
            }
        }
    }
}

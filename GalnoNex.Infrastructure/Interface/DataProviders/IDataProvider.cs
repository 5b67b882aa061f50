namespace GalnoNex.Infrastructure.Interface.DataProviders
{
    /// <summary>A line-oriented link to the instruments on one port.</summary>
    public interface IDataProvider
    {
        /// <summary>The port name, e.g. "COM3".</summary>
        string Name { get; }

        /// <summary>Sends a command and returns the one-line reply; throws TimeoutException when none comes.</summary>
        string TransactData(string command, int timeout);

        /// <summary>
        /// Sends a command and collects every line that arrives until the link has been silent for
        /// silenceMs. When nothing arrives within timeout it throws (throwOnTimeout) or returns "".
        /// </summary>
        string TransactData(string command, int timeout, bool throwOnTimeout, int silenceMs);

        /// <summary>Sends without waiting for a reply.</summary>
        void SendData(string command);
    }
}

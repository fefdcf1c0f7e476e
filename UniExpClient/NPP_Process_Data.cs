namespace UniExpClient
{
    /// <summary>
    /// Process data pushed to the client in "[NPP_PROCESS_DATA]" messages.
    /// </summary>
    public struct NPP_Process_Data
    {
        public double Pressure;
        public double Temperature;
        public bool Switch;
    }
}

/*
 * The contract a device meets: a name, settings from either initialize overload, connection state
 * with a connect event, and adding or deleting books by name.
 */
using System;

namespace IDevice
{
    public interface IDevice
    {
        string Name { get; }
        string Settings { get; }
        bool IsConnected { get; }
        event EventHandler onConnect;
        void addBook(string bookName, string filePath);
        void deleteBook(string bookName);
        void initialize();
        void initialize(String settings);
    }
}

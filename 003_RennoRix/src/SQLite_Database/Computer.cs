using SQLite;

namespace RennoRix.SQLite_Database
{
    /// <summary>
    /// Počítač, na ktorý sa odosielajú kódy; Selected označuje predvolený.
    /// </summary>
    [Table("Computer")]
    public class Computer
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string ComputerName { get; set; }

        public string IPAddress { get; set; }

        public int Port { get; set; }

        public bool Selected { get; set; }
    }
}

/*
 * FluentValidation rules for a Computer. DetailsViewModel shows only the first error, so the order
 * of these rules decides which message appears.
 */
using FluentValidation;
using RennoRix.Settings.ComputerValidation;
using RennoRix.SQLite_Database;

namespace RennoRix.Settings.Forms.CS
{
    /// <summary>
    /// Pravidlá pre počítač: pomenovanie, IPv4 adresa a port 1 až 65535.
    /// </summary>
    public class ComputerValidation : AbstractValidator<Computer>
    {
        public ComputerValidation()
        {
            // NotEmpty also rejects null and whitespace-only names.
            RuleFor(c => c.ComputerName).NotEmpty().WithMessage("Zadajte pomenovanie počítača.");
            RuleFor(c => c.IPAddress).Must(IPv4Address.IsValid).WithMessage("Zadajte platnú IP adresu.");
            // A Port of 0, which BaseComputerView stores for unparsable text, fails here.
            RuleFor(c => c.Port).InclusiveBetween(1, 65535).WithMessage("Zadajte port od 1 do 65535.");
        }
    }
}

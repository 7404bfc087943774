// Stands in for the maker's Java-compatibility runtime, java.nio.
namespace java.nio { }

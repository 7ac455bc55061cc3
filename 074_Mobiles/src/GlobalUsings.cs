// The mobile services answer with CommonDTO's ResponseDTO/ErrorDTO; the part's files name them
// without a using of their own.
global using CommonDTO;
